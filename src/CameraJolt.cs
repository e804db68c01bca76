using UnityEngine;

/// <summary>
/// Camera jolt. While timer is above zero it counts down and shakes the camera about its resting
/// local position; when it runs out the camera is put back at rest. While no time passes it holds still.
/// </summary>
public class CameraJolt : MonoBehaviour
{
    public float timer;

    Vector3 restPos;

    void Start()
    {
        restPos = transform.localPosition;
    }

    void Update()
    {
        if (timer > 0f && Time.deltaTime > 0f)
        {
            timer -= Time.deltaTime;
            if (timer > 0f)
            {
                transform.localPosition = restPos + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0f) * 0.2f;
            }
            else
            {
                transform.localPosition = restPos;
            }
        }
    }
}
