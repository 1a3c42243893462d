// Stand-in for the Unity engine, which can't run here: a scene of named objects, touches set by the
// host, and orthographic cameras looking along +z (a screen pixel is a world unit) whose rays hit
// box colliders. Only the members the project calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static void Destroy(Object obj)
        {
            // Unity destroys an object only after the current update and also accepts components.
            // This stub removes the object at once and sends OnDestroy straight away, and its cast
            // throws for anything that is not a GameObject.
            GameObject.scene.Remove((GameObject)obj);
            ((GameObject)obj).SendMessage("OnDestroy");
        }
    }

    public class Component : Object { public GameObject gameObject; }
    public class MonoBehaviour : Component { }
    public class BoxCollider : Component { }
    public class Transform : Component { public Vector3 position, localScale = new Vector3(1, 1, 1); }
    public class SerializeFieldAttribute : Attribute { }

    public class GameObject : Object
    {
        public static readonly List<GameObject> scene = new List<GameObject>();
        private readonly List<Component> components = new List<Component>();
        public readonly Transform transform;
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        public static GameObject Find(string name) => scene.FirstOrDefault(g => g.name == name);

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this, name = name };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SendMessage(string method)
        {
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>())
                script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, null);
        }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3();
    }

    public struct LayerMask
    {
        private int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public enum TouchPhase { Began, Moved, Ended }
    public struct Touch { public Vector2 position; public TouchPhase phase; }
    /// <summary>
    /// Unity's Input.touches is read-only. Here the host assigns it directly.
    /// </summary>
    public static class Input { public static Touch[] touches = new Touch[0]; }
    public struct Ray { public Vector3 origin; }
    public struct RaycastHit { public Transform transform; }

    public class Camera : Component
    {
        public static Camera[] allCameras => GameObject.scene.Select(g => g.GetComponent<Camera>()).Where(c => c != null).ToArray();

        public Ray ScreenPointToRay(Vector3 p)
        {
            Vector3 at = gameObject.transform.position;
            return new Ray { origin = new Vector3(at.x + p.x, at.y + p.y, at.z) };
        }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask = -1)
        {
            hit = new RaycastHit();
            Vector3 o = ray.origin;
            foreach (GameObject g in GameObject.scene)
            {
                Vector3 p = g.transform.position, s = g.transform.localScale;
                float distance = Math.Max(p.z - s.z / 2 - o.z, 0);
                if (g.GetComponent<BoxCollider>() != null && (layerMask & 1 << g.layer) != 0 && distance <= maxDistance
                    && Math.Abs(o.x - p.x) <= s.x / 2 && Math.Abs(o.y - p.y) <= s.y / 2 && o.z <= p.z + s.z / 2)
                {
                    maxDistance = distance;
                    hit.transform = g.transform;
                }
            }
            return hit.transform != null;
        }
    }
}
