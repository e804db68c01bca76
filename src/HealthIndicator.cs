/*
 * Each frame it lights the first proc slots of ind and shows the indb partners of the rest, then
 * turns to face the object named Camera.
 */
using UnityEngine;

public class HealthIndicator : MonoBehaviour
{
    private GameObject cam;

    public BotController botc;

    public GameObject[] ind;
    /// <summary>
    /// This must be at least as long as ind, because each ind slot toggles the indb slot with the
    /// same index.
    /// </summary>
    public GameObject[] indb;
    public float proc;

    void Awake()
    {
        cam = GameObject.Find("Camera");
    }
    void Update()
    {
        for(int i = 0; i < ind.Length; i++)
        {
            // With proc 2.5 and four slots, slots 0, 1 and 2 are lit (2.5 > 2) and slot 3 shows
            // its background.
            if (proc > i)
            {
                ind[i].SetActive(true);
                indb[i].SetActive(false);
            }
            else
            {
                ind[i].SetActive(false);
                indb[i].SetActive(true);
            }
        }
        transform.LookAt(cam.transform.position);
    } 
}
