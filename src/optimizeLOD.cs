using UnityEngine;

public class optimizeLOD : MonoBehaviour
{
    public float dist;
    public int step;
    public bool on;
    int x;
    BoxCollider[] g;
    void Awake()
    {
        // Only colliders active at this moment are found, so objects spawned later are never
        // culled.
        g = FindObjectsOfType(typeof(BoxCollider)) as BoxCollider[];
    }
    void Update()
    {
        if (on)
        {
            // Checks only step colliders per frame and resumes where the last frame stopped, so a
            // full sweep takes about g.Length / step frames.
            for (int a = 0; a < step; a++)
            {
                x++;
                if (x >= g.Length)
                {
                    x = 0;
                }
                if (Vector3.Distance(g[x].gameObject.transform.position, transform.position) < dist)
                {
                    g[x].gameObject.SetActive(true);
                }
                else
                {
                    g[x].gameObject.SetActive(false);
                }
            }
        }

    }
}
