// Stand-ins for the Unity engine and the statics framework, with only the members called here.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public Transform transform;
        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive) => components.OfType<T>()
            .Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>(includeInactive)))
            .ToArray();

        // As the engine calls Start or OnMouseDown, public or not.
        public void SendMessage(string methodName)
        {
            // A method no component has is passed over silently, unlike Unity's default, which
            // logs an error when nothing receives the message.
            foreach (var c in components.ToArray())
                c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    ?.Invoke(c, null);
        }
    }

    public class Component
    {
        public GameObject gameObject;
        public string name => gameObject.name;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public void SetParent(Transform parent) => parent.children.Add(this);
    }

    public class AnimationClip
    {
        public float length;
    }

    public class AnimationState
    {
        internal AnimationClip clip;
        public bool enabled;
        public float speed;
        public float normalizedTime;
        public float length => clip.length;
    }

    /// <summary>
    /// Play and Sample do nothing here, whereas Unity's Play enables the named state, so enabled,
    /// speed and normalizedTime change only where callers set them.
    /// </summary>
    public class Animation : Component
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public void AddClip(AnimationClip clip, string newName) => states[newName] = new AnimationState { clip = clip };
        public AnimationClip GetClip(string name) => this[name]?.clip;
        public AnimationState this[string name] => states.TryGetValue(name ?? "", out var s) ? s : null;

        // No model is drawn here.
        public void Play(string animation)
        {
        }

        public void Sample()
        {
        }
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Material
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public void SetFloat(string name, float value) => values[name] = value;
        public void SetColor(string name, Color value) => values[name] = value;
        public Color GetColor(string name) => values.TryGetValue(name, out var v) ? (Color)v : default;
    }

    public struct Color
    {
        public float r, g, b, a;
        public static Color green => new Color { g = 1, a = 1 };
        public static Color clear => default;
        public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
    }

    public static class Mathf
    {
        public static float Abs(float f) => System.Math.Abs(f);
    }

    public static class Time
    {
        /// <summary>
        /// Settable here so callers can fix the frame step. Unity's Time.deltaTime is read-only.
        /// </summary>
        public static float deltaTime;
    }
}

namespace KerbalKonstructs.Core
{
    public class StaticModule : UnityEngine.MonoBehaviour
    {
    }
}
