/*
 * Hides the renderers of every carm object on wake. Once a collider tagged "playercat" enters the
 * trigger, it moves car one unit forward along car's own axis, and it does the same on each later
 * entry by any collider.
 */
using UnityEngine;

public class CarTrigger : MonoBehaviour {
    public GameObject car;
    public GameObject[] carm;
    private bool act;

    void Awake()
    {
        for(int i = 0; i < carm.Length; i++)
        {
            carm[i].GetComponent<Renderer>().enabled = false;
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (!act)
        {
            if (col.gameObject.tag.Equals("playercat"))
            {
                act = true;
            }
        }
        // This is checked after the tag test, so the entry that sets act also moves the car.
        if (act)
        {
            car.transform.Translate(Vector3.forward);
        }
    }
}
