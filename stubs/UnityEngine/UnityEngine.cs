// A plain stand-in for the Unity engine: only the members the game's scripts call, and what Unity
// itself does with them (scenes, frames, messages, a simple 2D physics step), kept plain.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();

        public static T[] FindObjectsOfType<T>() =>
            all.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToArray();

        public static T FindObjectOfType<T>() => FindObjectsOfType<T>().FirstOrDefault();

        /// <summary>
        /// Removes the object at once, not at the end of the frame as Unity does. Only a GameObject
        /// works here: Unity also destroys a single component, but this cast fails on one.
        /// </summary>
        public static void Destroy(Object obj) => all.Remove((GameObject)obj);

        public static void DontDestroyOnLoad(Object obj) => ((obj as Component)?.gameObject ?? (GameObject)obj).kept = true;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        public bool activeSelf { get; private set; } = true;
        public int layer;
        public Transform transform;

        public GameObject()
        {
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        internal static void Send(IEnumerable<MonoBehaviour> targets, string message, params object[] args)
        {
            foreach (MonoBehaviour b in targets.ToList().Where(b => b.enabled && b.gameObject.activeSelf))
                b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        /// <summary>
        /// Always the world x axis. In Unity it follows the transform's rotation.
        /// </summary>
        public Vector3 right => new Vector3(1, 0, 0);
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 down => new Vector2(0, -1);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator *(Vector3 v, float d) => new Vector3(v.x * d, v.y * d, v.z * d);
    }

    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }

        internal bool Overlaps(Vector2 c, Vector2 s) =>
            Math.Abs(center.x - c.x) < (size.x + s.x) / 2 && Math.Abs(center.y - c.y) < (size.y + s.y) / 2;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public class SerializeField : Attribute { }

    public enum KeyCode { Q, W, Escape }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;

        public void AddForce(Vector2 force) =>
            velocity = new Vector2(velocity.x + force.x * Time.fixedDeltaTime, velocity.y + force.y * Time.fixedDeltaTime);
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 size = new Vector2(1, 1);
        public Bounds bounds => new Bounds(transform.position, new Vector3(size.x, size.y, 0));
    }

    public class BoxCollider2D : Collider2D { }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        internal static readonly HashSet<(Collider2D, Collider2D)> inside = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>
        /// The angle is ignored, unlike Unity, which rotates the box. The first overlapping
        /// collider found is returned, not the nearest one along the direction.
        /// </summary>
        public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask)
        {
            // Swept along an axis, the box covers one longer box.
            Vector2 center = new Vector2(origin.x + direction.x * distance / 2, origin.y + direction.y * distance / 2);
            Vector2 swept = new Vector2(size.x + Math.Abs(direction.x) * distance, size.y + Math.Abs(direction.y) * distance);
            return new RaycastHit2D
            {
                collider = Object.FindObjectsOfType<Collider2D>().FirstOrDefault(c =>
                    c.enabled && (layerMask & 1 << c.gameObject.layer) != 0 && c.bounds.Overlaps(center, swept))
            };
        }

        internal static void Step()
        {
            float dt = Time.fixedDeltaTime;
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                Vector2 v = body.velocity;
                v.y -= 9.81f * body.gravityScale * dt;
                Vector3 p = body.transform.position;
                p.x += v.x * dt;
                p.y += v.y * dt;
                body.transform.position = p;
                Collider2D own = body.GetComponent<Collider2D>();
                foreach (Collider2D other in Object.FindObjectsOfType<Collider2D>().Where(c => own != null && c != own && c.enabled))
                {
                    bool overlaps = other.bounds.Overlaps(own.bounds.center, own.size);
                    if (other.isTrigger)
                    {
                        if (!overlaps) inside.Remove((own, other));
                        else if (inside.Add((own, other)))
                            MonoBehaviour.Send(other.gameObject.components.OfType<MonoBehaviour>(), "OnTriggerEnter2D", own);
                    }
                    else if (overlaps)
                    {
                        // Set back on its top when falling, under it when rising.
                        p.y = other.bounds.center.y + (v.y > 0 ? -1 : 1) * (other.size.y + own.size.y) / 2;
                        v.y = 0;
                        body.transform.position = p;
                    }
                }
                body.velocity = v;
            }
        }
    }

    public static class Input
    {
        internal static KeyCode? pressed;
        public static bool GetKeyDown(KeyCode key) => pressed == key;
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
    }

    public static class Application
    {
        public static event Action quitting;
        public static void Quit() => quitting?.Invoke();
    }

    /// <summary>What the engine does each frame, stepped by the host.</summary>
    public static class Engine
    {
        public static void Step(KeyCode? key = null)
        {
            SceneManager.CompleteLoad();
            Input.pressed = key;
            foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled && !b.started))
            {
                b.started = true;
                MonoBehaviour.Send(new[] { b }, "Start");
            }
            if (Time.timeScale > 0)
            {
                MonoBehaviour.Send(Object.FindObjectsOfType<MonoBehaviour>(), "FixedUpdate");
                Physics2D.Step();
            }
            MonoBehaviour.Send(Object.FindObjectsOfType<MonoBehaviour>(), "Update");
            Input.pressed = null;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static int? pending;
        public static Action<int> sceneBuilder;
        public static int activeSceneIndex { get; private set; }

        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;

        internal static void CompleteLoad()
        {
            if (pending == null) return;
            Object.all.RemoveAll(o => !o.kept);
            Physics2D.inside.Clear();
            activeSceneIndex = pending.Value;
            pending = null;
            sceneBuilder(activeSceneIndex);
        }
    }
}
