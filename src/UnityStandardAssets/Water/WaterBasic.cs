/*
 * Scrolls the water material's waves by computing _WaveOffset each frame from time, WaveSpeed and
 * _WaveScale. It writes to sharedMaterial, so every renderer using that material sees the change.
 */
using UnityEngine;

namespace UnityStandardAssets.Water
{
    [ExecuteInEditMode]
    public class WaterBasic : MonoBehaviour
    {
        public WaterBasic()
        {}

        // Update is called once per frame
        void Update()
        {
            Renderer renderer = GetComponent<Renderer>();
            if (!renderer)
            {
                return;
            }
            Material mat = renderer.sharedMaterial;
            if (!mat)
            {
                return;
            }

            Vector4 v = mat.GetVector("WaveSpeed");
            float scale = mat.GetFloat("_WaveScale");
            float t = (Time.time/20.0f);
            Vector4 offset4 = v * (t * scale);
            // Each component wraps into [0, 1). For example, at Time.time 40 t is 2; with scale
            // 0.5 and v.x 1.3, offset4.x is 1.3 and wraps to 0.3.
            Vector4 offsetClamped = new Vector4(Mathf.Repeat(offset4.x, 1.0f), Mathf.Repeat(offset4.y, 1.0f), Mathf.Repeat(offset4.z, 1.0f), Mathf.Repeat(offset4.w, 1.0f));
            mat.SetVector("_WaveOffset", offsetClamped);
        }
    }
}
