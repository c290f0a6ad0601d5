// A stand-in for the Unity engine: touch and button input, the orthographic camera, colliders and the raycast.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum TouchPhase { Began, Ended }

    public struct Touch
    {
        public TouchPhase phase;
        /// <summary>In pixels from the screen's lower left corner.</summary>
        public Vector2 position;
    }

    /// <summary>The host sets the touches and the released buttons for the next frame; the frame clears them.</summary>
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static readonly HashSet<string> buttonsUp = new HashSet<string>();

        public static int touchCount
        {
            get { return touches.Length; }
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        public static bool GetButtonUp(string buttonName)
        {
            return buttonsUp.Contains(buttonName);
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    /// <summary>An orthographic camera: orthographicSize is half the view's height in world units.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize;
        public int pixelWidth, pixelHeight;

        /// <summary>The enabled camera of the first active object tagged MainCamera.</summary>
        public static Camera main
        {
            get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
        }

        /// <summary>A ray from the pixel's point on the camera's plane, straight into the scene.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float unit = 2 * orthographicSize / pixelHeight;
            Vector3 offset = new Vector3((position.x - pixelWidth / 2f) * unit, (position.y - pixelHeight / 2f) * unit, 0);
            return new Ray(transform.position + transform.rotation * offset, transform.rotation * new Vector3(0, 0, 1));
        }
    }

    public class Collider : Component
    {
    }

    /// <summary>A box of size world units around its object's position.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    public static class Physics
    {
        /// <summary>The nearest box collider of an active object that the ray meets, and where.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            float nearest = float.PositiveInfinity;
            foreach (BoxCollider box in SceneManager.Active().SelectMany(o => o.components.OfType<BoxCollider>()))
            {
                Vector3 center = box.transform.position, from = ray.origin, way = ray.direction;
                float near = 0, far = float.PositiveInfinity;
                if (Slab(from.x, way.x, center.x, box.size.x, ref near, ref far)
                    && Slab(from.y, way.y, center.y, box.size.y, ref near, ref far)
                    && Slab(from.z, way.z, center.z, box.size.z, ref near, ref far)
                    && near < nearest)
                {
                    nearest = near;
                    hitInfo.point = from + way * near;
                    hitInfo.collider = box;
                }
            }
            return hitInfo.collider != null;
        }

        /// <summary>Narrows near..far, along the ray, to where it lies between the box's faces on one axis.</summary>
        static bool Slab(float from, float way, float center, float size, ref float near, ref float far)
        {
            float low = center - size / 2, high = center + size / 2;
            if (way == 0)
            {
                return from >= low && from <= high;
            }
            float t1 = (low - from) / way, t2 = (high - from) / way;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    /// <summary>A box of size world units around its object's position.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal bool Overlaps(BoxCollider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            return Math.Abs(a.x - b.x) * 2 < size.x + other.size.x && Math.Abs(a.y - b.y) * 2 < size.y + other.size.y;
        }
    }
}
