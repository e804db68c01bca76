using UnityEngine;

public class WP : MonoBehaviour {

	public Transform[] next_wps;
	public Transform[] prev_wps;
	void Start () {
        GetComponent<MeshRenderer>().enabled = false;
	}
    void OnDrawGizmos()
    {
        foreach(var item in next_wps)
        {
            // Empty slots in next_wps are skipped, so no line is drawn for them.
            if (item != null)
            {
                Gizmos.color = Color.green;
                Gizmos.DrawLine(new Vector3(transform.position.x, transform.position.y+5,transform.position.z), new Vector3(item.position.x, item.position.y + 5, item.position.z));
            }
        }
    }
}
