using UnityEngine;

public class optimizeLOD : MonoBehaviour
{
    public float dist;
    public int step;
    public bool on;
    int x;
    BoxCollider[] colliders;
    void Awake()
    {
        // Only colliders active at this moment are found, so objects spawned later are never
        // culled.
        colliders = FindObjectsOfType(typeof(BoxCollider)) as BoxCollider[];
    }
    void Update()
    {
        if (on)
        {
            // Checks only step colliders per frame and resumes where the last frame stopped, so a
            // full sweep takes about colliders.Length / step frames.
            for (int a = 0; a < step; a++)
            {
                x++;
                if (x >= colliders.Length)
                {
                    x = 0;
                }
                if (Vector3.Distance(colliders[x].gameObject.transform.position, transform.position) < dist)
                {
                    colliders[x].gameObject.SetActive(true);
                }
                else
                {
                    colliders[x].gameObject.SetActive(false);
                }
            }
        }

    }
}
