// A plain stand-in for the Unity engine, written for the scripts in src/: the object model.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    /// <summary>
    /// The object model lives wholly in managed lists on Engine, which the methods here add to and
    /// prune. Destroy only queues the object, and a Transform passed to it is silently ignored,
    /// where Unity logs an error.
    /// </summary>
    public class Object
    {
        private string objectName;

        internal bool destroyed;

        // A component's name is its object's.
        public string name
        {
            get { return this is Component component ? component.gameObject.name : objectName; }
            // Setting the name through a component stores it on the component, where the getter
            // never reads it. In Unity this renames the GameObject.
            set { objectName = value; }
        }

        // A destroyed object compares equal to null, as the engine's objects do.
        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aIsNull = !a;
            bool bIsNull = !b;
            if (aIsNull || bIsNull)
            {
                return aIsNull && bIsNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object obj ? this == obj : other == null && !this;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Engine.Clone(original, null, null, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Engine.Clone(original, parent, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Engine.Clone(original, null, position, rotation);
        }

        // Removes the object at the end of the frame; a component is removed from its object.
        public static void Destroy(Object obj)
        {
            if (obj && (obj is GameObject || (obj is Component && !(obj is Transform))))
            {
                Engine.destroyQueue.Add(obj);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject root = target is Component component ? component.gameObject : target as GameObject;
            if (root && root.sceneHandle != 0)
            {
                root = root.transform.root.gameObject;
                foreach (GameObject each in root.Tree())
                {
                    each.sceneHandle = Engine.KeptScene;
                }
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal int sceneHandle;
        private bool active = true;

        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Engine.Register(this);
        }

        internal GameObject(string name, int sceneHandle)
        {
            this.name = name;
            this.sceneHandle = sceneHandle;
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        // Children follow: waking on a first activation, losing their coroutines on deactivation.
        public void SetActive(bool value)
        {
            active = value;
            if (value)
            {
                Engine.Wake(this);
            }
            else
            {
                foreach (GameObject each in Tree())
                {
                    Engine.coroutines.RemoveAll(c => ReferenceEquals(c.owner.gameObject, each));
                }
            }
        }

        internal void SetActiveQuietly(bool value)
        {
            active = value;
        }

        internal IEnumerable<GameObject> Tree()
        {
            yield return this;
            foreach (Transform child in transform.children.ToArray())
            {
                foreach (GameObject each in child.gameObject.Tree())
                {
                    yield return each;
                }
            }
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            foreach (GameObject each in Tree())
            {
                T found = each.GetComponent<T>();
                if (found != null && each.activeInHierarchy)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            Engine.Wake(this);
            return component;
        }

        public static GameObject Find(string name)
        {
            // The whole name is matched as one string. Unity reads a name containing '/' as a path
            // through the hierarchy.
            return Engine.Live().FirstOrDefault(each => each.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // Any string works as a tag here, while Unity throws for a tag not defined in its tag
            // list.
            return Engine.Live().FirstOrDefault(each => each.tag == tag);
        }

        // Calls the method on each MonoBehaviour here, whatever its access; an IEnumerator starts as a coroutine.
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
            {
                MethodInfo method = Engine.FindMethod(behaviour.GetType(), methodName);
                if (method == null)
                {
                    continue;
                }
                received = true;
                ParameterInfo[] parameters = method.GetParameters();
                object[] arguments = parameters.Length == 0 ? null : new[] { Convert(value, parameters[0].ParameterType) };
                try
                {
                    if (method.Invoke(behaviour, arguments) is IEnumerator routine)
                    {
                        behaviour.StartCoroutine(routine);
                    }
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                // Unity logs an error for a missing receiver instead of throwing.
                throw new MissingMethodException("SendMessage " + methodName + " has no receiver on " + name);
            }
        }

        private static object Convert(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value))
            {
                return value;
            }
            return type.IsEnum ? Enum.ToObject(type, System.Convert.ToInt32(value)) : System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal bool awoken;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        // Runs the routine to its first yield at once; the frames run the rest.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return Engine.StartCoroutine(this, (IEnumerator)Engine.FindMethod(GetType(), methodName).Invoke(this, null), methodName);
        }

        public void StopCoroutine(string methodName)
        {
            Engine.coroutines.RemoveAll(c => ReferenceEquals(c.owner, this) && c.methodName == methodName);
        }

        public void StopAllCoroutines()
        {
            Engine.coroutines.RemoveAll(c => ReferenceEquals(c.owner, this));
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal double resumeTime;
        internal int resumeFrame;
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored, so AddComponent adds no required component, unlike Unity, which
        /// adds it first.
        /// </summary>
        public RequireComponent(Type type)
        {
        }
    }
}
