// Plain stand-in for the Unity engine: objects, components and the messages Unity sends them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of every engine object; once destroyed it compares equal to null, as in Unity.
    /// </summary>
    public class Object
    {
        #region Engine state

        /// <summary>
        /// Every object not yet destroyed, in creation order.
        /// </summary>
        internal static readonly List<Object> _live = new List<Object>();

        internal bool _destroyed;

        #endregion

        public string name;

        public Object()
        {
            _live.Add(this);
        }

        #region Static methods

        /// <summary>
        /// In Unity, a component passed here has its whole GameObject cloned, and private fields
        /// marked SerializeField are copied too. This stub casts the original to GameObject, so any
        /// other Object throws, and it copies only public fields.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            Dictionary<Object, Object> clones = new Dictionary<Object, Object>();
            GameObject clone = ((GameObject)original).Clone(null, clones);

            // Public fields are copied, and references inside the original point at their clones.
            foreach (KeyValuePair<Object, Object> pair in clones)
            {
                foreach (FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    object value = field.GetValue(pair.Key);
                    Object reference = value as Object;
                    if (!ReferenceEquals(reference, null) && clones.ContainsKey(reference))
                    {
                        value = clones[reference];
                    }
                    field.SetValue(pair.Value, value);
                }
            }
            clone.name = original.name + "(Clone)";

            foreach (Object component in clones.Values)
            {
                (component as Component)?.Awaken();
            }
            return clone;
        }

        public static void Destroy(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            // Destruction takes effect at once here and sends no OnDisable or OnDestroy. Unity
            // delays it until after the current Update loop and calls those messages.
            obj._destroyed = true;
            _live.Remove(obj);

            if (obj is GameObject gameObject)
            {
                foreach (Transform child in gameObject.transform._children.ToArray())
                {
                    Destroy(child.gameObject);
                }
                foreach (Component child in gameObject._components.ToArray())
                {
                    Destroy(child);
                }
            }
            else if (obj is Component component)
            {
                component.gameObject._components.Remove(component);
            }
        }

        /// <summary>
        /// This stub casts the target to GameObject, so a component throws. Unity accepts a
        /// component and keeps its GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target)._persistent = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            return Found<Object>().FirstOrDefault(type.IsInstanceOfType);
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Found<T>().ToArray();
        }

        /// <summary>
        /// Live objects of a type, leaving out components of inactive objects as Unity does.
        /// </summary>
        private static IEnumerable<T> Found<T>()
        {
            return _live.OfType<T>().Where(o => !(o is Component) || (o as Component).gameObject.activeInHierarchy);
        }

        #endregion

        #region Null comparison

        private static bool IsNull(Object obj)
        {
            return ReferenceEquals(obj, null) || obj._destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            return IsNull(a) ? IsNull(b) : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return this == other as Object;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion
    }

    public class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _persistent;
        private bool _activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public Transform transform { get; private set; }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy
        {
            get { return _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Only the flag changes in this stub. In Unity, activating or deactivating an object
            // sends OnEnable or OnDisable to its scripts, and Awake to any that have not yet
            // awoken.
            _activeSelf = value;
        }

        public T AddComponent<T>() where T : Component
        {
            T component = Attach((T)Activator.CreateInstance(typeof(T)));
            component.Awaken();
            return component;
        }

        public T GetComponent<T>()
        {
            return _components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            for (int i = 0; found == null && i < transform._children.Count; i++)
            {
                found = transform._children[i].gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        private T Attach<T>(T component) where T : Component
        {
            component._gameObject = this;
            _components.Add(component);
            return component;
        }

        /// <summary>
        /// Copies this hierarchy without running any message; Instantiate fills the fields.
        /// </summary>
        internal GameObject Clone(Transform parent, Dictionary<Object, Object> clones)
        {
            GameObject clone = new GameObject(name);
            clones[this] = clone;
            clones[transform] = clone.transform;
            clone._activeSelf = _activeSelf;
            clone.transform.SetParent(parent);

            foreach (Component component in _components.Where(c => !(c is Transform)))
            {
                Component copy = clone.Attach((Component)Activator.CreateInstance(component.GetType()));
                if (component is Behaviour)
                {
                    ((Behaviour)copy)._enabled = ((Behaviour)component)._enabled;
                }
                clones[component] = copy;
            }
            foreach (Transform child in transform._children)
            {
                child.gameObject.Clone(clone.transform, clones);
            }
            return clone;
        }
    }

    public class Component : Object
    {
        internal GameObject _gameObject;

        public GameObject gameObject
        {
            get { return _gameObject; }
        }

        public Transform transform
        {
            get { return _gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return _gameObject.GetComponent<T>();
        }

        internal virtual void Awaken()
        {
        }
    }

    public class Behaviour : Component
    {
        internal bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled != value)
                {
                    _enabled = value;
                    EnabledChanged();
                }
            }
        }

        internal virtual void EnabledChanged()
        {
        }
    }

    /// <summary>
    /// A script: the engine calls its Awake, OnEnable, OnDisable, Start and Update by name.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool _awoken;
        internal bool _started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(this, routine);
            if (coroutine.Step())
            {
                Host._coroutines.Add(coroutine);
            }
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine)
        {
            Host._coroutines.Remove(routine);
        }

        internal override void Awaken()
        {
            if (_awoken || !gameObject.activeInHierarchy)
            {
                return;
            }
            _awoken = true;
            Send("Awake");
            if (enabled && !_destroyed)
            {
                Send("OnEnable");
            }
        }

        internal override void EnabledChanged()
        {
            if (_awoken && gameObject.activeInHierarchy)
            {
                Send(enabled ? "OnEnable" : "OnDisable");
            }
        }

        /// <summary>
        /// Calls the message method of that name, whatever its visibility; an exception is logged.
        /// </summary>
        internal void Send(string message)
        {
            MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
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

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour _owner;
        internal int _frame;
        private readonly IEnumerator _routine;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            _owner = owner;
            _routine = routine;
        }

        /// <summary>
        /// Runs the routine to its next yield; false once it has ended or thrown.
        /// </summary>
        internal bool Step()
        {
            _frame = Host._frame;
            try
            {
                return _routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return false;
            }
        }
    }
}
