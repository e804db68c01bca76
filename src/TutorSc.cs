/*
 * Animates and removes a tutorial element. t grows at twice real time, so after 3 s (t > 6) it
 * slides up 230 units per second, and at 5 s (t > 10) it is destroyed after travelling about 460
 * units.
 */
using UnityEngine;

public class TutorSc : MonoBehaviour {

    private float t;
	
	// Update is called once per frame
	void Update ()
    {
        t += Time.deltaTime * 2f;

        if (t > 6f)
        {
            transform.localPosition += new Vector3(0f, 230f * Time.deltaTime,0f);
        }

        if (t > 10f)
        {
            Destroy(gameObject);
        }
	}
}
