// Stand-in for the Unity player's host side: scenes built by name, the frame loop with its messages and
// coroutines, NavMeshAgent moves and box overlaps. Not Unity: the example and the tests drive it in
// Unity's place; nothing in src/ calls it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Object> doomed = new List<Object>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        internal static bool building;
        internal static KeyCode pressed;
        static double clock;

        /// <summary>Unscaled seconds a frame.</summary>
        public static float step = 0.02f;
        public static string scene;

        public static void Register(string name, Action build) => scenes[name] = build;

        /// <summary>An object outside the scene, to be copied by Instantiate.</summary>
        public static GameObject Prefab(string name, params Type[] components) => new GameObject(name, components) { prefab = true };

        /// <summary>Ends the scene, builds the named one, then runs Awake and OnEnable on its active objects.</summary>
        public static void Load(string name)
        {
            foreach (GameObject g in objects)
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            behaviours.Clear();
            doomed.Clear();
            touching.Clear();
            scene = name;
            building = true;
            scenes[name]();
            building = false;
            foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToList())
            {
                Enable(g);
            }
            Flush();
        }

        public static void Press(KeyCode key) => pressed = key;

        public static void Seconds(float seconds) => Frames((int)Math.Round(seconds / step));

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Time.deltaTime = step * Time.timeScale;
                clock += Time.deltaTime;
                Time.time = (float)clock;
                Time.frameCount++;
                List<MonoBehaviour> live = behaviours.ToList();
                foreach (MonoBehaviour b in live.Where(b => Runs(b) && !b.started))
                {
                    b.started = true;
                    b.Send("Start");
                }
                live.Where(Runs).ToList().ForEach(b => b.Send("Update"));
                foreach (MonoBehaviour b in live.Where(b => !b.destroyed && b.gameObject.activeInHierarchy))
                {
                    foreach (Coroutine c in b.routines.ToList().Where(c => c.Due))
                    {
                        c.Step();
                    }
                    b.routines.RemoveAll(c => c.done);
                }
                live.Where(Runs).ToList().ForEach(b => b.Send("LateUpdate"));
                foreach (NavMeshAgent agent in Object.FindObjectsOfType(typeof(NavMeshAgent)))
                {
                    agent.Move();
                }
                Overlaps();
                pressed = KeyCode.None;
                Flush();
            }
        }

        static bool Runs(MonoBehaviour b) => !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy;

        /// <summary>Awake (the first time) and OnEnable for an object that has become active, and its children.</summary>
        internal static void Enable(GameObject g)
        {
            if (building || !g.activeInHierarchy)
            {
                return;
            }
            g.components.OfType<MonoBehaviour>().ToList().ForEach(b => b.Wake());
            g.transform.children.ToList().ForEach(c => Enable(c.gameObject));
        }

        /// <summary>OnDisable for an object that has gone inactive, and its children; their coroutines stop.</summary>
        internal static void Disable(GameObject g)
        {
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().Where(b => b.awoken))
            {
                if (b.enabled)
                {
                    b.Send("OnDisable");
                }
                b.routines.ForEach(c => c.done = true);
            }
            g.transform.children.Where(c => c.gameObject.activeSelf).ToList().ForEach(c => Disable(c.gameObject));
        }

        static void Flush()
        {
            foreach (Object o in doomed)
            {
                if (o is GameObject g)
                {
                    g.transform.parent?.children.Remove(g.transform);
                    Kill(g);
                }
                else if (o is Component c)
                {
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                }
            }
            doomed.Clear();
            objects.RemoveAll(g => g.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
        }

        static void Kill(GameObject g)
        {
            g.destroyed = true;
            g.components.ForEach(c => c.destroyed = true);
            g.transform.children.ForEach(c => Kill(c.gameObject));
        }

        /// <summary>Enter messages for boxes that have started to overlap, OnTriggerExit for trigger boxes that have parted.</summary>
        static void Overlaps()
        {
            List<Collider> boxes = Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>()
                .Where(c => c.enabled && c.GetComponent<Rigidbody>()?.detectCollisions != false).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    if (boxes[i].gameObject != boxes[j].gameObject && boxes[i].Overlaps(boxes[j]))
                    {
                        now.Add((boxes[i], boxes[j]));
                    }
                }
            }
            foreach ((Collider a, Collider b) in now.Where(p => !touching.Contains(p)))
            {
                // No Stay messages are sent while a pair keeps overlapping, unlike Unity's
                // OnTriggerStay and OnCollisionStay.
                Touch(a, b, true);
            }
            foreach ((Collider a, Collider b) in touching.Where(p => !now.Contains(p) && boxes.Contains(p.Item1) && boxes.Contains(p.Item2)))
            {
                Touch(a, b, false);
            }
            touching = now;
        }

        static void Touch(Collider a, Collider b, bool enter)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            // Solid boxes that part send nothing: there is no OnCollisionExit here, unlike Unity.
            if (!enter && !trigger)
            {
                return;
            }
            foreach ((Collider self, Collider other) in new[] { (a, b), (b, a) })
            {
                foreach (MonoBehaviour m in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    if (!enter)
                    {
                        m.Send("OnTriggerExit", other);
                    }
                    else if (trigger)
                    {
                        m.Send("OnTriggerEnter", other);
                    }
                    else
                    {
                        // The Collision carries only the other object, none of the contacts,
                        // impulse or relative velocity Unity's has.
                        m.Send("OnCollisionEnter", new Collision(other.gameObject));
                    }
                }
            }
        }
    }
}
