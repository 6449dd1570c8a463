// Stands in for the Unity engine, which can't run here: only what src/ and play/ call; no renderer, no physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Numerics = System.Numerics;

namespace UnityEngine {
    public class Object {
        // Nothing loads another scene here, so there is nothing to keep alive.
        public static void DontDestroyOnLoad(Object target) { }
    }

    public class Component : Object {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public T GetComponent<T>() where T : Component => gameObject.components.OfType<T>().FirstOrDefault();
        public bool CompareTag(string tag) => gameObject.tag == tag;
    }

    public class MonoBehaviour : Component { }
    public class Rigidbody : Component { public Vector3 velocity; }
    public class Collider : Component { }

    public class GameObject : Object {
        // Every object of the scene, in the order it was made.
        public static readonly List<GameObject> all = new();
        public string name, tag;
        public bool activeSelf = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new();

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        string path => transform.parent == null ? name : transform.parent.gameObject.path + "/" + name;

        // A name with a slash is a path from a top object down to its child.
        public static GameObject Find(string name) => all.Find(o => o.activeSelf && (name.Contains('/') ? o.path : o.name) == name);

        /// <summary>
        /// Calls no Awake or OnEnable on the new component, unlike Unity, which does this at once
        /// on an active object; here scripts get only the messages that Program sends.
        /// </summary>
        public T AddComponent<T>() where T : Component, new() {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        /// <summary>
        /// Only this object's flag changes. Its children stay active and GameObject.Find still
        /// finds them, while in Unity they become inactive with it.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        public void SendMessage(string methodName, object value = null) {
            foreach (Component component in components) {
                MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Transform : Component, IEnumerable {
        public Vector3 position;
        public Quaternion rotation = Quaternion.Euler(0, 0, 0);
        public Transform parent;
        public Vector3 forward => new Vector3(Numerics.Vector3.Transform(Numerics.Vector3.UnitZ, rotation.numerics));

        // Pitch and yaw alone turn +z toward the target, so up stays up.
        public void LookAt(Transform target) {
            float x = target.position.x - position.x, y = target.position.y - position.y, z = target.position.z - position.z;
            rotation = Quaternion.Euler(-MathF.Atan2(y, MathF.Sqrt(x * x + z * z)) / Quaternion.radians, MathF.Atan2(x, z) / Quaternion.radians, 0);
        }

        public IEnumerator GetEnumerator() => GameObject.all.Select(o => o.transform).Where(t => t.parent == this).GetEnumerator();
    }

    public struct Vector3 {
        public float x, y, z;
        public static readonly Vector3 zero;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        internal Vector3(Numerics.Vector3 v) : this(v.X, v.Y, v.Z) { }
        /// <summary>
        /// Prints up to three places with no trailing zeros, and adding 0f turns -0 into 0, which
        /// gives strings such as "(3, 11, 3)"; Unity pads to a fixed count of decimals.
        /// </summary>
        public override string ToString() => Show(x, y, z);
        internal static string Show(params float[] parts) => "(" + string.Join(", ", parts.Select(p => MathF.Round(p, 3) + 0f)) + ")";
    }

    public struct Quaternion {
        public float x, y, z, w;
        internal const float radians = MathF.PI / 180;
        Quaternion(Numerics.Quaternion q) { x = q.X; y = q.Y; z = q.Z; w = q.W; }
        internal Numerics.Quaternion numerics => new(x, y, z, w);

        // System.Numerics turns about z (roll), then x (pitch), then y (yaw), as Unity does.
        public static Quaternion Euler(float x, float y, float z) => new Quaternion(Numerics.Quaternion.CreateFromYawPitchRoll(y * radians, x * radians, z * radians));
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new Quaternion(Numerics.Quaternion.Slerp(a.numerics, b.numerics, Math.Clamp(t, 0, 1)));
        public override string ToString() => Vector3.Show(x, y, z, w);
    }

    public struct Color {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    // A key stays in keysDown for the one frame after its press.
    public static class Input {
        public static readonly Dictionary<string, float> axes = new();
        public static readonly HashSet<string> keysHeld = new(), keysDown = new();
        public static Vector3 acceleration;
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static bool GetKey(string name) => keysHeld.Contains(name);
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key.ToString());
    }

    public enum KeyCode { Escape }

    public static class Application {
        public static bool isMobilePlatform, quitRequested;
        /// <summary>
        /// Only sets a flag that Program's loop checks; Unity ends the player.
        /// </summary>
        public static void Quit() { quitRequested = true; }
    }

    /// <summary>
    /// Plain fields that Program sets, where Unity's are read-only.
    /// </summary>
    public static class Time { public static float time, deltaTime; }

    // Unknown until a script sets the orientation.
    public enum ScreenOrientation { Unknown, LandscapeLeft }
    public static class Screen { public static ScreenOrientation orientation; }

    public static class Debug {
        /// <summary>
        /// Writes to standard output, where the tests capture it; Unity writes to its log.
        /// </summary>
        public static void Log(object message) { Console.WriteLine(message); }
    }
}

namespace UnityEngine.UI {
    public class Image : Component { public Color color; }
}
