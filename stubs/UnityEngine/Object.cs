// A stand-in for the Unity engine: objects in the one scene, their components and transforms.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        /// <summary>The object and its children leave the scene at the end of the frame.</summary>
        public static void Destroy(GameObject obj)
        {
            SceneManager.destroyed.Add(obj);
        }

        /// <summary>A copy of the object, its children and its components' field values, in the scene.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Copy(original, null);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.rotation = original.transform.rotation;
            foreach (Component component in original.components)
            {
                // In this stub every field is copied as it is: references into the original's
                // hierarchy still point there, and lists and arrays are shared. Unity copies only
                // serialized fields and points references within the hierarchy at the copies.
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour)
                {
                    behaviour.started = false;
                    behaviour.coroutines = new List<(string, IEnumerator, int)>();
                }
                copy.components.Add(clone);
            }
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, copy.transform);
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform = new Transform();
        internal readonly List<Component> components = new List<Component>();

        /// <summary>A new object in the scene.</summary>
        public GameObject(string name)
        {
            this.name = name;
            transform.gameObject = this;
            SceneManager.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // In this stub no Awake runs when a component is added, unlike Unity, which calls
            // Awake at once on an active object.
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        /// <summary>The first active object in the scene with this name.</summary>
        public static GameObject Find(string name)
        {
            return SceneManager.Active().FirstOrDefault(o => o.name == name);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return SceneManager.Active().Where(o => o.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal List<(string name, IEnumerator routine, int frame)> coroutines = new List<(string, IEnumerator, int)>();

        /// <summary>Runs the named method up to its first yield now, then one step a frame from the next.</summary>
        public void StartCoroutine(string methodName, object value)
        {
            // In this stub each later step runs one frame after the one before, whatever the
            // routine yields. Unity waits out a yielded WaitForSeconds or other instruction before
            // it resumes.
            IEnumerator routine = (IEnumerator)Call(methodName, value);
            if (routine.MoveNext())
            {
                coroutines.Add((methodName, routine, Time.frameCount));
            }
        }

        public void StopCoroutine(string methodName)
        {
            coroutines.RemoveAll(c => c.name == methodName);
        }

        internal object Call(string methodName, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return method?.Invoke(this, args);
        }

        /// <summary>Resumes each coroutine started before this frame; a finished one ends.</summary>
        internal void StepCoroutines()
        {
            foreach (var coroutine in coroutines.Where(c => c.frame < Time.frameCount).ToList())
            {
                if (coroutines.Contains(coroutine) && !coroutine.routine.MoveNext())
                {
                    coroutines.Remove(coroutine);
                }
            }
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        /// <summary>The world position: the parent's position plus the offset from it.</summary>
        public Vector3 position
        {
            // In this stub the world position ignores the parent's rotation and scale, which Unity
            // applies to the local offset.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        /// <summary>Setting the parent keeps the world position.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(Vector3 translation)
        {
            position += rotation * translation;
        }
    }
}
