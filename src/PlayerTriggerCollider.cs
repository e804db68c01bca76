/*
 * Records the last object and tag to enter this trigger. Any exit clears them, even while another
 * collider is still inside.
 */
using UnityEngine;

public class PlayerTriggerCollider : MonoBehaviour {

	public Rigidbody rb;
	
	public string coltag;
	public GameObject colobj;
	
	public GameManager pl;
	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject != null){
			colobj = col.gameObject;
			coltag = col.gameObject.tag;
		}else{
			coltag = "null";
		}
	}
	void OnTriggerExit(Collider col)
	{
		colobj = null;
		// Cleared to the text "null", not a null reference, so readers compare against that
		// string.
		coltag = "null";
	}
}
