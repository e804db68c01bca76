/*
 * Displace follows its enabled state by switching the global shader keywords
 * WATER_VERTEX_DISPLACEMENT_ON and OFF, and it does this in edit mode as well. GerstnerDisplace
 * inherits that behaviour without changes. MeshContainer keeps a mesh's vertex and normal arrays
 * so they can be edited and then written back.
 */
using UnityEngine;

namespace UnityStandardAssets.Water
{
    [RequireComponent(typeof (WaterBase))]
    [ExecuteInEditMode]
    public class Displace : MonoBehaviour
    {
        public Displace()
        {}

        public void Awake()
        {
            // Unity does not call OnEnable for a component that starts disabled, so Awake calls
            // the matching handler to make the keywords match the starting state.
            if(enabled)
                OnEnable ();
            else
                OnDisable ();
        }
        public void OnEnable ()
		{
			Shader.EnableKeyword ("WATER_VERTEX_DISPLACEMENT_ON");
			Shader.DisableKeyword ("WATER_VERTEX_DISPLACEMENT_OFF");
		}
		public void OnDisable ()
		{
			Shader.EnableKeyword ("WATER_VERTEX_DISPLACEMENT_OFF");
			Shader.DisableKeyword ("WATER_VERTEX_DISPLACEMENT_ON");		
		}
	}

    [ExecuteInEditMode]
    [RequireComponent(typeof(WaterBase))]
    public class GerstnerDisplace : Displace
    {
        public GerstnerDisplace()
        {}
    }

    public class MeshContainer
    {
        public Mesh mesh;
        public Vector3[] vertices;
        public Vector3[] normals;

        public MeshContainer(Mesh m)
        {
            mesh = m;
            vertices = m.vertices;
            normals = m.normals;
        }

        /// <summary>
        /// Edits to the stored arrays do not reach the mesh until this assigns them back.
        /// </summary>
        public void Update()
        {
            mesh.vertices = vertices;
            mesh.normals = normals;
        }
    }
}
