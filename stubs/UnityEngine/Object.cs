// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): plain C#, no engine. Host runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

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

        public override bool Equals(object other)
        {
            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        static bool IsNull(Object o)
        {
            return o is null || o.destroyed;
        }

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            return Clone(original, parent, null, Quaternion.identity);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            return Clone(original, null, position, rotation);
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            return Clone(original, parent, position, rotation);
        }

        /// <summary>
        /// Takes effect at the end of the frame, never at once.
        /// </summary>
        public static void Destroy(Object obj)
        {
            // Only a GameObject is queued, so destroying a component does nothing here, unlike
            // Unity, which removes that component.
            if (obj is GameObject g && !Host.destroying.Contains(g))
            {
                Host.destroying.Add(g);
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Active objects only, in scene order.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return GameObject.roots.ToList().SelectMany(r => r.Tree()).Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        static GameObject Clone(GameObject original, Transform parent, Vector3? position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = original.CopyTree(map);
            foreach (var pair in map)
            {
                if (pair.Key is Component c && !(c is Transform))
                {
                    CopyFields(c, (Component)pair.Value, map);
                }
            }
            copy.name += "(Clone)";
            copy.loading = true;
            copy.transform.SetParent(parent);
            if (position != null)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation;
            }
            GameObject.Changing(copy, () => copy.loading = false);
            return copy;
        }

        /// <summary>
        /// Every instance field is copied, private and non-serialized ones included, and an
        /// instance of a plain serializable class is shared with the original. Unity copies only
        /// serialized fields and duplicates such instances.
        /// </summary>
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
            }
        }

        /// <summary>
        /// A reference inside the copied hierarchy points to its copy; other references stay.
        /// </summary>
        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out Object copy) ? copy : o;
                case Array a:
                    var array = (Array)a.Clone();
                    for (int i = 0; i < a.Length; i++)
                    {
                        array.SetValue(CopyValue(a.GetValue(i), map), i);
                    }
                    return array;
                case IList l when value.GetType().IsGenericType:
                    var list = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in l)
                    {
                        list.Add(CopyValue(item, map));
                    }
                    return list;
                default:
                    return value;
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        bool active = true;
        internal bool loading;

        public Transform transform { get; }

        public GameObject(string name) : this(name, true)
        {
        }

        GameObject(string name, bool root)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            if (root)
            {
                roots.Add(this);
            }
        }

        public bool activeInHierarchy => active && !loading && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            Changing(this, () => active = value);
        }

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Activator.CreateInstance(typeof(T), true);
            Attach(component);
            if (component is MonoBehaviour b && activeInHierarchy)
            {
                b.Enable();
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public static GameObject FindWithTag(string tag)
        {
            // A tag that no object carries, or that was never defined, gives null in this stub,
            // unlike Unity, which throws for an undefined tag.
            return roots.SelectMany(r => r.Tree()).FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
        }

        public void SendMessage(string methodName, object value)
        {
            // This reaches the behaviours of an inactive object too and stays silent when no
            // method matches. Unity skips inactive objects and by default logs an error when there
            // is no receiver.
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
            {
                b.Send(methodName, value);
            }
        }

        void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour b)
            {
                MonoBehaviour.all.Add(b);
            }
        }

        internal IEnumerable<GameObject> Tree()
        {
            return new[] { this }.Concat(transform.children.ToList().SelectMany(c => c.gameObject.Tree()));
        }

        /// <summary>
        /// Runs Awake and OnEnable for what the change makes active, OnDisable for what it stops.
        /// </summary>
        internal static void Changing(GameObject root, Action change)
        {
            var before = root.Tree().Select(g => (g, g.activeInHierarchy)).ToList();
            change();
            foreach (var (g, was) in before)
            {
                if (g.activeInHierarchy == was)
                {
                    continue;
                }
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (was)
                    {
                        b.Send("OnDisable");
                    }
                    else
                    {
                        b.Enable();
                    }
                }
            }
        }

        internal GameObject CopyTree(Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name, false) { tag = tag, active = active };
            map[this] = copy;
            map[transform] = copy.transform;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.rotation = transform.rotation;
            copy.transform.localScale = transform.localScale;
            foreach (Component c in components.Skip(1))
            {
                var component = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(component);
                map[c] = component;
            }
            foreach (Transform child in transform)
            {
                child.gameObject.CopyTree(map).transform.SetParent(copy.transform);
            }
            return copy;
        }

        internal void DestroyNow()
        {
            // Destroyed behaviours get OnDisable but never OnDestroy, which Unity also calls.
            Changing(this, () =>
            {
                transform.Detach();
                foreach (GameObject g in Tree())
                {
                    g.destroyed = true;
                    g.components.ForEach(c => c.destroyed = true);
                }
            });
            MonoBehaviour.all.RemoveAll(b => b.destroyed);
            Host.invokes.RemoveAll(i => i.target.destroyed);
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
    }

    /// <summary>
    /// No enabled flag exists here, so a behaviour cannot be switched off apart from its
    /// GameObject, unlike Unity.
    /// </summary>
    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal static readonly List<MonoBehaviour> all = new List<MonoBehaviour>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal bool awake, started;

        internal bool live => !destroyed && gameObject.activeInHierarchy;

        public void Invoke(string methodName, float time)
        {
            Host.invokes.Add((this, methodName, Time.time + time));
        }

        public void CancelInvoke(string methodName)
        {
            Host.invokes.RemoveAll(i => i.target == this && i.method == methodName);
        }

        internal void Enable()
        {
            if (!awake)
            {
                awake = true;
                Send("Awake");
            }
            Send("OnEnable");
        }

        /// <summary>
        /// Calls a message method by name, private ones included, as Unity does.
        /// </summary>
        internal void Send(string methodName, params object[] args)
        {
            Type type = GetType();
            if (!messages.TryGetValue((type, methodName), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == methodName);
                }
                messages[(type, methodName)] = method;
            }
            try
            {
                method?.Invoke(this, args.Take(method.GetParameters().Length).ToArray());
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Transform parent
        {
            get { return parentTransform; }
            // Assigning the parent keeps localPosition, so the world position shifts, whereas
            // Unity's parent setter keeps the world position.
            set { GameObject.Changing(gameObject, () => SetParent(value)); }
        }

        public Vector3 position
        {
            // The world position only adds parent positions and ignores parent rotation and scale,
            // which Unity applies.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void Translate(Vector3 translation)
        {
            // The move is added to localPosition without applying the rotation, whereas Unity's
            // Translate moves along the object's own rotated axes by default.
            localPosition += translation;
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }

        internal void SetParent(Transform value)
        {
            Detach();
            parentTransform = value;
            if (value == null)
            {
                GameObject.roots.Add(gameObject);
            }
            else
            {
                value.children.Add(this);
            }
        }

        internal void Detach()
        {
            if (parentTransform == null)
            {
                GameObject.roots.Remove(gameObject);
            }
            else
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = null;
        }
    }
}
