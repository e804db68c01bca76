/*
 * Floating XP popup. Start adds xp to the GameManager's playerInfo.XP and to
 * PlayerController.levelXpCurrent. Update then keeps the popup facing the camera, raises it at 4
 * units per second and destroys it after 2 seconds.
 */
using UnityEngine;

public class Ten : MonoBehaviour
{
    Transform cam;
    PlayerController pl;
    float t;
    public int xp;
    // Use this for initialization
    void Start()
    {
        cam = GameObject.Find("Camera").transform;
        pl = GameObject.Find("GameManager").GetComponent<PlayerController>();

        GameObject.Find("GameManager").GetComponent<GameManager>().playerInfo.XP += xp;

        GameObject.Find("GameManager").GetComponent<PlayerController>().levelXpCurrent += xp;

    }

    // Update is called once per frame
    void Update()
    {
        t += Time.deltaTime;
        transform.LookAt(cam.transform.position);
        // Translate works in local space, so after LookAt the rise follows the popup's own up
        // axis.
        transform.Translate(0, 4 * Time.deltaTime, 0);

        if (t > 2)
        {
            Destroy(gameObject);
        }
    }
}
