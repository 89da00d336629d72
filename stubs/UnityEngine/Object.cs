// Stand-in for the engine (not the engine itself): objects, the hierarchy and component look-ups,
// written from what the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static bool operator ==(Object a, Object b) { return Alive(a) ? ReferenceEquals(a, b) : !Alive(b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return Alive(o); }
        public override bool Equals(object other) { return base.Equals(other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        private static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

        public static T Instantiate<T>(T original) where T : Object
        {
            Component component = original as Component;
            GameObject copy = Copy(component != null ? component.gameObject : (GameObject)(Object)original);
            EngineHost.Activate(copy);
            return component != null ? (T)(Object)copy.GetComponent(component.GetType()) : (T)(Object)copy;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.Root.keep = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject root in EngineHost.roots)
            {
                T found = root.activeInHierarchy ? root.GetComponentInChildren<T>() : null;
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// Copies as the serializer would: public fields (lists and arrays copied, references kept) and the
        /// stand-in's public settable properties; the stand-in's own state starts new.
        /// </summary>
        private static GameObject Copy(GameObject source)
        {
            GameObject copy = new GameObject(source.name);
            copy.active = source.activeSelf;
            foreach (Component from in source.components)
            {
                Component to = from is Transform ? copy.transform : copy.AddComponent(from.GetType(), false);
                for (Type type = from.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    {
                        if (typeof(Delegate).IsAssignableFrom(field.FieldType))
                            continue;
                        object value = field.GetValue(from);
                        if (value is Array array)
                            value = array.Clone();
                        else if (value is IList)
                            value = Activator.CreateInstance(value.GetType(), value);
                        field.SetValue(to, value);
                    }
                    foreach (PropertyInfo property in type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    {
                        if (type.Assembly == typeof(Object).Assembly && property.GetSetMethod() != null && property.Name != "name")
                            property.SetValue(to, property.GetValue(from));
                    }
                }
            }
            foreach (Transform child in source.transform.children)
                Copy(child.gameObject).transform.SetParent(copy.transform);
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool isAsset;
        internal bool keep;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new RectTransform();
            transform.gameObject = this;
            components.Add(transform);
            EngineHost.roots.Add(this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        internal GameObject Root { get { return transform.parent == null ? this : transform.parent.gameObject.Root; } }

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            active = value;
            if (value)
                EngineHost.Activate(this);
            else
                EngineHost.StopInactive();
        }

        /// <summary>
        /// Public List or array fields left null get an empty value, as the engine's serializer gives them.
        /// </summary>
        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T), true);
        }

        internal Component AddComponent(Type type, bool awake)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (field.GetValue(component) == null && typeof(IList).IsAssignableFrom(field.FieldType))
                    field.SetValue(component, field.FieldType.IsArray ? Array.CreateInstance(field.FieldType.GetElementType(), 0) : Activator.CreateInstance(field.FieldType));
            }
            components.Add(component);
            if (awake)
                EngineHost.Activate(this);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                    return found;
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            return components.FindAll(component => component is T).ConvertAll(component => (T)(object)component).ToArray();
        }

        internal Component GetComponent(Type type)
        {
            return components.Find(type.IsInstanceOfType);
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] found = GetComponentsInChildren<T>(includeInactive);
            return found.Length > 0 ? found[0] : default(T);
        }

        /// <summary>
        /// Depth-first from this object, which is always searched; inactive children are passed over
        /// with all below them unless includeInactive.
        /// </summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }

        private void Collect<T>(List<T> found, bool includeInactive)
        {
            foreach (Component component in components)
            {
                if (component is T match)
                    found.Add(match);
            }
            foreach (Transform child in transform.children)
            {
                if (includeInactive || child.gameObject.activeSelf)
                    child.gameObject.Collect(found, includeInactive);
            }
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                    return found;
            }
            return default(T);
        }

        internal void Destroy()
        {
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.Destroy();
            foreach (Component component in components)
            {
                if (component is Behaviour behaviour && behaviour.awoken)
                    behaviour.Send("OnDestroy");
                component.destroyed = true;
            }
            destroyed = true;
            EngineHost.roots.Remove(this);
            EngineHost.StopInactive();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }

        public T GetComponentInParent<T>() { return gameObject.GetComponentInParent<T>(); }
    }

    public class Behaviour : Component
    {
        internal bool awoken;
        internal bool started;

        public bool enabled { get; set; } = true;

        public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }

        internal void Send(string message)
        {
            MethodInfo method = EngineHost.FindMethod(GetType(), message);
            try
            {
                method?.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return EngineHost.StartCoroutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, new object[0]);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            return StartCoroutine(methodName, new[] { value });
        }

        private Coroutine StartCoroutine(string methodName, object[] arguments)
        {
            IEnumerator routine = (IEnumerator)EngineHost.FindMethod(GetType(), methodName).Invoke(this, arguments);
            return EngineHost.StartCoroutine(this, routine, methodName);
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine coroutine in EngineHost.coroutines)
            {
                if (coroutine.owner == this && coroutine.name == methodName)
                    coroutine.stopped = true;
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine coroutine in EngineHost.coroutines)
            {
                if (coroutine.owner == this)
                    coroutine.stopped = true;
            }
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }
        public Vector3 localPosition { get; set; }
        public Vector3 position { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion rotation { get; set; } = new Quaternion(0, 0, 0, 1);
        public Vector3 eulerAngles { get; set; }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform newParent)
        {
            if (parent != null)
                parent.children.Remove(this);
            else
                EngineHost.roots.Remove(gameObject);
            parent = newParent;
            if (parent != null)
                parent.children.Add(this);
            else if (!gameObject.isAsset)
                EngineHost.roots.Add(gameObject);
        }

        /// <summary>
        /// Children by name along a path such as "Panel/Exit", inactive ones too.
        /// </summary>
        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                current = current?.children.Find(child => child.name == part);
            }
            return current;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
        public Vector2 offsetMin { get; set; }
        public Vector2 offsetMax { get; set; }

        public Rect rect { get { return new Rect(0, 0, sizeDelta.x, sizeDelta.y); } }
    }

    public struct Rect
    {
        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public float x, y, width, height;
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string name;
        internal bool stopped;
        internal int resumeFrame;
        internal float resumeTime;

        /// <summary>
        /// Runs the coroutine on to its next yield when it is due: not in the frame it yielded in, and
        /// not before a WaitForSeconds has passed.
        /// </summary>
        internal void Step()
        {
            if (stopped || EngineHost.frame < resumeFrame || Time.time < resumeTime - 0.0001f)
                return;
            bool more;
            try
            {
                more = routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more)
                stopped = true;
            resumeFrame = EngineHost.frame + 1;
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            resumeTime = wait != null ? Time.time + wait.seconds : 0;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
