/*
 * Keeps this object's Image hidden while go is active and shown while go is inactive, checking
 * again every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowHideImage : MonoBehaviour
{
    Image img;
    public GameObject go;

    void Awake()
    {
        img = GetComponent<Image>();
    }
    void Update()
    {
        if (img.enabled)
        {
            if (go.activeSelf)
            {
                img.enabled = false;
            }
        }
        else
        {
            if (!go.activeSelf)
            {
                img.enabled = true;
            }
        }
    }
}
