/*
 * Stand-in for the Unity engine: objects, game objects and components. Every game object's
 * transform is a RectTransform, Awake runs when a component is added, and a destroyed object
 * compares equal to null, as in Unity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        static bool Alive(Object o) => o is not null && !o.destroyed;

        public static implicit operator bool(Object o) => Alive(o);

        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object o ? this == o : other == null && !Alive(this);

        public override int GetHashCode() => base.GetHashCode();

        public override string ToString() => $"{name} ({GetType().Name})";

        public static void Destroy(Object obj, float t = 0f)
        {
            // Destruction happens at once and t is ignored; Unity destroys at the end of the
            // frame, or after t seconds, and calls OnDestroy, which this stub never does.
            if (obj is GameObject go)
                go.DestroyTree();
            else if (obj is Component c)
                c.gameObject.components.Remove(c);
            if (obj is not null)
                obj.destroyed = true;
        }

        /// <summary>
        /// Only a GameObject can be copied here; any other Object throws InvalidCastException,
        /// where Unity also instantiates components and assets.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => (T)(Object)((GameObject)(Object)original).Clone(null);

        public static Object FindFirstObjectByType(Type type, FindObjectsInactive inactive = FindObjectsInactive.Exclude) =>
            PlayerLoop.Objects.Where(o => inactive == FindObjectsInactive.Include || o.activeInHierarchy).SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);

        public static T FindFirstObjectByType<T>(FindObjectsInactive inactive = FindObjectsInactive.Exclude) where T : Object => (T)FindFirstObjectByType(typeof(T), inactive);

        public static T FindObjectOfType<T>() where T : Object => FindFirstObjectByType<T>();
    }

    public enum FindObjectsInactive { Exclude, Include }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new();
        bool active = true;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            PlayerLoop.Objects.Add(this);
            transform = (Transform)AddComponent(typeof(RectTransform));
            foreach (var type in components)
                AddComponent(type);
        }

        public GameObject() : this("New Game Object") { }

        public Transform transform { get; private set; }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only the flag changes; Unity also calls the components' OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform) && transform is not null)
                return transform;
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            // Awake runs here even when the object is inactive; Unity waits until the object is
            // first active in the hierarchy.
            PlayerLoop.Call(component, "Awake");
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public static GameObject Find(string name) => PlayerLoop.Objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);

        /// <summary>Calls the named method on every component of this object; a string argument is converted to the parameter's type.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (var component in components.ToArray())
            {
                var method = PlayerLoop.FindMethod(component.GetType(), methodName, value == null ? 0 : 1);
                if (method == null)
                    continue;
                received = true;
                var parameters = method.GetParameters();
                var args = parameters.Length == 0 ? null : new[] { value is string s && parameters[0].ParameterType != typeof(string)
                    ? Convert.ChangeType(s, parameters[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture) : value };
                try
                {
                    MainThreadContext.Run(() => method.Invoke(component, args));
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException);
                }
            }
            if (!received)
                Debug.LogError($"SendMessage {methodName} has no receiver!");
        }

        internal void DestroyTree()
        {
            foreach (Transform child in transform)
                Destroy(child.gameObject);
            transform.SetParent(null);
            PlayerLoop.Objects.Remove(this);
            foreach (var component in components)
                component.destroyed = true;
        }

        internal GameObject Clone(Transform parent)
        {
            // The copy keeps the original name; Unity appends "(Clone)".
            var copy = new GameObject(name) { active = active };
            copy.components.Clear();
            foreach (var component in components)
            {
                var clone = component.CloneFor(copy);
                copy.components.Add(clone);
                if (clone is Transform t)
                    copy.transform = t;
            }
            copy.transform.SetParent(parent);
            foreach (Transform child in transform)
                child.gameObject.Clone(copy.transform);
            foreach (var component in copy.components)
                PlayerLoop.Call(component, "Awake");
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t is not null; t = t.parent)
                if (t.GetComponent<T>() is T found)
                    return found;
            return default;
        }

        internal virtual Component CloneFor(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(System.Collections.IEnumerator routine) => PlayerLoop.StartCoroutine(this, routine);

        public void StopAllCoroutines() => PlayerLoop.StopCoroutines(this);
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => Activator.CreateInstance<T>();
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ContextMenu : Attribute
    {
        public ContextMenu(string itemName) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }
}
