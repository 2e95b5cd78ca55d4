// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): the members Digit Drop's scripts call. Engine.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

#pragma warning disable CS0660, CS0661 // == follows Unity: a destroyed object equals null
namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static bool operator ==(Object a, Object b)
        {
            return ReferenceEquals(a, b) || (IsNull(a) && IsNull(b));
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        /// <summary>
        /// Only a GameObject can be copied here. Unity also accepts a component, copying its
        /// GameObject and returning the copy's matching component, but in this stub that cast
        /// throws.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)(Object)((GameObject)(Object)original).Copy(position);
        }

        /// <summary>
        /// Passing a component makes this cast throw, while Unity's Destroy removes just that
        /// component from its object.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            Engine.Destroy((GameObject)obj, t);
        }

        /// <summary>
        /// Unity also accepts a component and keeps that component's GameObject, but here that cast
        /// throws.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            return FindObjectsOfType(type).FirstOrDefault();
        }

        // Live components of that type on active objects, as an array of that element type
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = Engine.objects.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();
            var result = Array.CreateInstance(type, found.Length);
            Array.Copy(found, result, found.Length);
            return (Object[])result;
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool kept;
        internal bool prefab;
        bool active = true;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Add(Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform());
            Engine.objects.Add(this);
            foreach (var type in components.Where(t => t != typeof(RectTransform)))
                AddComponent(type);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            var component = Add((Component)Activator.CreateInstance(type));
            Engine.Added(component);
            return component;
        }

        Component Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        // Calls that method, private too, on each script of this object
        public void SendMessage(string methodName)
        {
            var receivers = components.OfType<MonoBehaviour>().Where(s => Engine.Method(s, methodName) != null).ToList();
            if (receivers.Count == 0)
                Engine.Error("SendMessage " + methodName + " has no receiver!");
            foreach (var script in receivers)
                Engine.Call(script, methodName);
        }

        // Instantiate: a copy with all components; references to the original's own parts point at the copy's
        internal GameObject Copy(Vector3 position)
        {
            var copy = (GameObject)MemberwiseClone();
            copy.name = name + "(Clone)";
            copy.kept = copy.prefab = false;
            copy.components = new List<Component>();
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance) { [this] = copy };
            foreach (var component in components)
                map[component] = copy.Add(component.Clone());
            foreach (var component in copy.components)
                for (var type = component.GetType(); type != typeof(Object); type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (field.GetValue(component) is object value && map.TryGetValue(value, out var mapped))
                            field.SetValue(component, mapped);
            copy.transform.position = position;
            Engine.objects.Add(copy);
            foreach (var component in copy.components)
                Engine.Added(component);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component Clone()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }
    }

    public sealed class Coroutine
    {
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        Transform _parent;
        internal List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value); }
        }

        public int childCount => children.Count;

        public void SetParent(Transform p)
        {
            _parent?.children.Remove(this);
            _parent = p;
            p?.children.Add(this);
        }

        public int GetSiblingIndex()
        {
            // A root object gives 0 here, while Unity gives its index among the scene's root
            // objects.
            return _parent == null ? 0 : _parent.children.IndexOf(this);
        }

        public void SetAsLastSibling()
        {
            if (_parent != null)
                SetParent(_parent);
        }

        internal override Component Clone()
        {
            var copy = (Transform)base.Clone();
            copy._parent = null;
            copy.children = new List<Transform>();
            return copy;
        }
    }

    public class RectTransform : Transform
    {
    }
}
