/*
 * Pins its RectTransform to local position zero every frame, undoing any other move.
 */
using UnityEngine;

public class CreateOnAwake : MonoBehaviour
{
    void Update()
    {
        GetComponent<RectTransform>().localPosition = new Vector3(0,0,0);
    }
}
