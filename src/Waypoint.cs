/*
 * Marks a navigation node whose first possibleNodes entry ManAI follows as its next stop. Awake
 * hides the node's renderer. For traffic nodes it also copies the linked TrafficLight's redLight
 * every 5 seconds, starting after 1 second.
 */
using UnityEngine;

public class Waypoint : MonoBehaviour
{

    /// <summary>
    /// Slots 4 and 5 can be filled by the vertical raycasts in Awake; the array is never resized,
    /// so it must already be long enough.
    /// </summary>
    public GameObject[] possibleNodes;
    public float searchRange = 10.0f;
    public bool manual;
    public bool actionNode;
    public bool VertNode;
    public bool noCollisions = true;

    public bool trafficNode;
    public GameObject trafficLight;

    public bool redLight;

    /// <summary>
    /// Copies the light's redLight. The linked object must carry a TrafficLight component.
    /// </summary>
    void TrafficLightCheck()
    {
        if (trafficLight.GetComponent<TrafficLight>().redLight)
        {
            redLight = true;
        }
        if (!trafficLight.GetComponent<TrafficLight>().redLight)
        {
            redLight = false;
        }
    }

    void Awake()
    {
        gameObject.GetComponent<Renderer>().enabled = false;

        if (trafficNode)
        {
            InvokeRepeating("TrafficLightCheck", 1, 5);
        }

        if (!manual)
        {
            var fwdDir = transform.TransformDirection(Vector3.forward);
            var rgtDir = transform.TransformDirection(Vector3.right);
            var upDir = transform.TransformDirection(Vector3.up);

            RaycastHit hit = new RaycastHit();

            if (VertNode)
            {
                // The ray stops at the first collider within searchRange, so a non-Node object in
                // the way leaves the slot unchanged. DrawLine shows the hit in the Scene view
                // only.
                if (Physics.Raycast(transform.position, upDir, out hit, searchRange) && hit.transform.gameObject.tag == "Node")
                {
                    Debug.DrawLine(transform.position, hit.point, Color.red);
                    if (possibleNodes.Length > 4)
                    {
                        possibleNodes[4] = hit.transform.gameObject;
                    }

                }

                if (Physics.Raycast(transform.position, -upDir, out hit, searchRange) && hit.transform.gameObject.tag == "Node")
                {
                    Debug.DrawLine(transform.position, hit.point, Color.red);
                    if (possibleNodes.Length > 5)
                    {
                        possibleNodes[5] = hit.transform.gameObject;
                    }
                }
            }

        }

        // With the default true, collisions stay on. Setting it false turns off collision
        // detection on the Rigidbody, which must then exist.
        if (!noCollisions)
        {
            GetComponent<Rigidbody>().detectCollisions = false;
        }
    }
}
