// Stand-in for the Unity engine (not Unity's code): objects, components and the built-in components the game uses.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>Copies the object and its components' fields; references to the original's own object
        /// and components point at the copy's.</summary>
        public static GameObject Instantiate(GameObject original)
        {
            var copy = new GameObject { tag = original.tag, transform = (Transform)original.transform.MemberwiseClone() };
            var own = new Dictionary<object, object> { [original] = copy };
            foreach (var component in original.components)
            {
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour) behaviour.started = false;
                copy.components.Add(clone);
                own[component] = clone;
            }
            foreach (var clone in copy.components)
                foreach (var field in clone.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (field.GetValue(clone) is object value && own.TryGetValue(value, out var mine)) field.SetValue(clone, mine);
            return copy;
        }

        /// <summary>The object goes at the end of the frame.</summary>
        public static void Destroy(GameObject obj) => PlayerLoop.doomed.Add(obj);

        /// <summary>
        /// Searches every object in Live whatever its activeSelf, whereas Unity's FindObjectOfType
        /// skips inactive objects.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Component =>
            PlayerLoop.Live.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();

        /// <summary>A new object is live in the current scene.</summary>
        public GameObject() => PlayerLoop.Live.Add(this);

        public Transform transform { get; internal set; } = new Transform();
        public bool activeSelf { get; private set; } = true;
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() where T : class => components.OfType<T>().ToArray();

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    public class Transform : Object
    {
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        /// <summary>
        /// Only the z part of eulers turns the object here; Unity's Rotate applies the x and y
        /// parts too.
        /// </summary>
        public void Rotate(Vector3 eulers) => rotation.z += eulers.z;

        public Vector3 up
        {
            get
            {
                float angle = rotation.z * MathF.PI / 180f;
                return new Vector3(-MathF.Sin(angle), MathF.Cos(angle), 0f);
            }
            set => rotation.z = MathF.Atan2(-value.x, value.y) * 180f / MathF.PI;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        public bool enabled = true;
        internal bool started;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    /// <summary>A circle trigger at its object's position, of radius half the larger of |localScale.x| and |localScale.y|.</summary>
    public class Collider2D : Component
    {
    }

    public class Animator : Component
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
