// A stand-in for the Unity engine: the one scene of the process and the frame that the host runs.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<GameObject> destroyed = new HashSet<GameObject>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>Empties the scene, for the host to build it afresh.</summary>
        public static void Clear()
        {
            objects.Clear();
            destroyed.Clear();
            touching.Clear();
        }

        /// <summary>Takes an object and its children out of the scene: a prefab that only Instantiate copies.</summary>
        public static void MakePrefab(GameObject root)
        {
            Remove(root);
        }

        internal static List<GameObject> Active()
        {
            return objects.Where(o => o.activeInHierarchy).ToList();
        }

        static List<MonoBehaviour> Behaviours()
        {
            return Active().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        /// <summary>
        /// Runs one frame of deltaTime seconds with the input that the host set for it: Start, 2D
        /// trigger enters, Update, coroutines, then the destroyed objects leave and the input clears.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.frameCount++;
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.enabled && !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            Triggers();
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (behaviour.started && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.Call("Update");
                }
            }
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                behaviour.StepCoroutines();
            }
            foreach (GameObject gone in destroyed)
            {
                gone.transform.parent = null;
                Remove(gone);
            }
            destroyed.Clear();
            Input.touches = new Touch[0];
            Input.buttonsUp.Clear();
        }

        static void Remove(GameObject root)
        {
            objects.Remove(root);
            foreach (Transform child in root.transform.children)
            {
                Remove(child.gameObject);
            }
        }

        /// <summary>Tells the behaviours of both objects when two colliders, one a trigger, start to overlap.</summary>
        static void Triggers()
        {
            List<BoxCollider2D> colliders = Active().SelectMany(o => o.components.OfType<BoxCollider2D>()).Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    if ((colliders[i].isTrigger || colliders[j].isTrigger) && colliders[i].Overlaps(colliders[j]))
                    {
                        now.Add((colliders[i], colliders[j]));
                    }
                }
            }
            foreach (var (a, b) in now.Where(p => !touching.Contains(p) && !touching.Contains((p.Item2, p.Item1))))
            {
                Send(a.gameObject, b);
                Send(b.gameObject, a);
            }
            touching = now;
        }

        static void Send(GameObject target, Collider2D other)
        {
            foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToList())
            {
                behaviour.Call("OnTriggerEnter2D", other);
            }
        }
    }
}
