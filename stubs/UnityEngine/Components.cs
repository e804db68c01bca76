// Stand-in for Unity's built-in components (UnityEngine): colliders and raycasts against their boxes,
// Rigidbody (forces stored, nothing moves), renderers, materials, meshes, shader keywords, lights,
// animation, audio and NavMeshAgent. Not Unity: no physics engine, no renderer, no sound.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>An axis-aligned box at the world position of the size of the world scale.</summary>
    public class Collider : Behaviour
    {
        public bool isTrigger;

        internal virtual Vector3 Center => transform.position;
        internal virtual Vector3 Size => transform.lossyScale;

        /// <summary>
        /// Rotation is ignored here: boxes stay axis-aligned, unlike Unity colliders, which turn
        /// with their transform.
        /// </summary>
        internal bool Overlaps(Collider other)
        {
            Vector3 d = Center - other.Center, s = Size + other.Size;
            return Math.Abs(d.x) * 2f < Math.Abs(s.x) && Math.Abs(d.y) * 2f < Math.Abs(s.y) && Math.Abs(d.z) * 2f < Math.Abs(s.z);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override Vector3 Center => transform.position + Vector3.Scale(center, transform.lossyScale);
        internal override Vector3 Size => Vector3.Scale(size, transform.lossyScale);
    }

    /// <summary>
    /// A MeshCollider here is only the transform's scale as a box, not the mesh shape Unity uses.
    /// </summary>
    public class MeshCollider : Collider { }

    public class Collision
    {
        public Collision(GameObject gameObject) { this.gameObject = gameObject; }

        public GameObject gameObject { get; }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool detectCollisions = true;

        /// <summary>What AddForce and AddTorque have added up: nothing moves it here.</summary>
        public Vector3 force, torque;

        public void AddForce(float x, float y, float z) => force += new Vector3(x, y, z);
        public void AddTorque(float x, float y, float z) => torque += new Vector3(x, y, z);
    }

    public struct RaycastHit
    {
        public Transform transform { get; internal set; }
        public Vector3 point { get; internal set; }
    }

    public static class Physics
    {
        /// <summary>The nearest box of an enabled collider that the ray enters within maxDistance; a box the ray starts in is not hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            Vector3 dir = direction.normalized;
            float best = maxDistance;
            bool hit = false;
            foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)))
            {
                Vector3 lo = c.Center - c.Size / 2f, hi = c.Center + c.Size / 2f;
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                for (int k = 0; k < 3; k++)
                {
                    if (Math.Abs(dir[k]) < 1e-6f)
                    {
                        if (origin[k] < lo[k] || origin[k] > hi[k])
                        {
                            far = -1f;
                        }
                        continue;
                    }
                    float a = (lo[k] - origin[k]) / dir[k], b = (hi[k] - origin[k]) / dir[k];
                    near = Math.Max(near, Math.Min(a, b));
                    far = Math.Min(far, Math.Max(a, b));
                }
                if (c.enabled && near >= 0f && near <= far && near <= best)
                {
                    best = near;
                    hitInfo = new RaycastHit { transform = c.transform, point = origin + dir * near };
                    hit = true;
                }
            }
            return hit;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public Color color;

        public Material() { }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            vectors = new Dictionary<string, Vector4>(source.vectors);
            floats = new Dictionary<string, float>(source.floats);
        }

        public Vector4 GetVector(string name) => vectors.TryGetValue(name, out Vector4 v) ? v : default;
        public void SetVector(string name, Vector4 value) => vectors[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out float f) ? f : 0f;
        public void SetFloat(string name, float value) => floats[name] = value;
    }

    public class Renderer : Behaviour
    {
        bool own;
        public Material sharedMaterial;

        /// <summary>The renderer's own copy of the shared material, made on first use.</summary>
        public Material material
        {
            get
            {
                if (!own)
                {
                    sharedMaterial = sharedMaterial == null ? new Material() : new Material(sharedMaterial);
                    own = true;
                }
                return sharedMaterial;
            }
            set
            {
                sharedMaterial = value;
                own = true;
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class Mesh : Object
    {
        Vector3[] v = new Vector3[0], n = new Vector3[0];

        public Vector3[] vertices { get => (Vector3[])v.Clone(); set => v = (Vector3[])value.Clone(); }
        public Vector3[] normals { get => (Vector3[])n.Clone(); set => n = (Vector3[])value.Clone(); }
    }

    public static class Shader
    {
        static readonly HashSet<string> keywords = new HashSet<string>();

        public static void EnableKeyword(string keyword) => keywords.Add(keyword);
        public static void DisableKeyword(string keyword) => keywords.Remove(keyword);
        public static bool IsKeywordEnabled(string keyword) => keywords.Contains(keyword);
    }

    public class Light : Behaviour
    {
        public Color color;
    }

    public class GUITexture : Behaviour
    {
        public Color color;
    }

    public class Sprite : Object { }

    public static class Gizmos
    {
        public static Color color { get; set; }

        /// <summary>An editor line: nothing to draw here.</summary>
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public class AnimationState
    {
        public float speed = 1f;
    }

    /// <summary>Keeps the clip that plays.</summary>
    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string playing;

        /// <summary>
        /// An unknown clip name gets a new state here; Unity's indexer gives null.
        /// </summary>
        public AnimationState this[string name] => states.TryGetValue(name, out AnimationState s) ? s : states[name] = new AnimationState();

        public void Play(string animation) => playing = animation;
        /// <summary>
        /// CrossFade switches at once here, with no blend over time as in Unity.
        /// </summary>
        public void CrossFade(string animation) => playing = animation;
        public void Stop() => playing = null;
        public bool IsPlaying(string name) => playing == name;

        internal override Component Copy()
        {
            var a = (Animation)base.Copy();
            a.states = new Dictionary<string, AnimationState>();
            return a;
        }
    }

    public class Animator : Behaviour { }

    public class StateMachineBehaviour { }

    public class AudioSource : Behaviour
    {
        public bool mute;

        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true until Stop; in Unity it turns false by itself when a non-looping
        /// clip ends, and mute has no effect on it here either.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    /// <summary>Moves straight toward its destination at speed units a second of scaled time, facing it.</summary>
    public class NavMeshAgent : Behaviour
    {
        Vector3? destination;
        bool stopped;
        public float speed = 3.5f;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        public void Stop() => stopped = true;
        public void Resume() => stopped = false;

        internal void Move()
        {
            if (!enabled || stopped || destination == null)
            {
                return;
            }
            Vector3 d = destination.Value - transform.position;
            float step = speed * Time.deltaTime;
            if (d.sqrMagnitude > 0f && step > 0f)
            {
                // The agent faces its target at once and never plans a path; Unity's agent turns
                // at angularSpeed and routes around obstacles.
                transform.rotation = Quaternion.LookRotation(d);
                transform.position = d.magnitude <= step ? destination.Value : transform.position + d.normalized * step;
            }
        }
    }
}
