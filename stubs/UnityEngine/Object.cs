// Stand-in for Unity's Object, Component, Behaviour and MonoBehaviour: only what the game's scripts
// call, run by the frame loop in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        /// <summary>
        /// A destroyed object compares equal to null, as in Unity.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        public override bool Equals(object other)
        {
            return other is Object && this == (Object)other;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            // Uses the short type name, giving "Player (Transform)" where Unity writes the full
            // name, such as "Player (UnityEngine.Transform)".
            return name + " (" + GetType().Name + ")";
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Engine.Clone(original);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var clone = (T)Engine.Clone(original);
            var go = Engine.GameObjectOf(clone);
            if (go != null)
            {
                go.transform.position = position;
                go.transform.rotation = rotation;
            }
            return clone;
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0);
        }

        /// <summary>
        /// Removes the object at the end of the frame that is t seconds from now.
        /// </summary>
        public static void Destroy(Object obj, float t)
        {
            if (obj == null)
            {
                return;
            }
            Engine.destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            var go = Engine.GameObjectOf(obj);
            if (go != null)
            {
                // A child marks its whole root as kept, while Unity applies DontDestroyOnLoad to
                // root objects only and warns for a child.
                go.transform.root.gameObject.keep = true;
            }
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject
        {
            get { return owner; }
        }

        /// <summary>
        /// Called on a copy made by Instantiate after its fields are copied, so a component can
        /// copy what it must not share.
        /// </summary>
        internal virtual void AfterClone()
        {
        }

        public Transform transform
        {
            get { return owner.transform; }
        }

        public override string name
        {
            get { return owner.name; }
            set { owner.name = value; }
        }

        public string tag
        {
            get { return owner.tag; }
            set { owner.tag = value; }
        }

        public T GetComponent<T>() where T : class
        {
            return owner.GetComponent<T>();
        }

        public Component GetComponent(string type)
        {
            return owner.GetComponent(type);
        }

        public T GetComponentInChildren<T>() where T : class
        {
            return owner.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>() where T : class
        {
            return owner.GetComponentsInChildren<T>();
        }

        public void SendMessage(string methodName)
        {
            owner.SendMessage(methodName);
        }

        public void SendMessage(string methodName, object value)
        {
            owner.SendMessage(methodName, value);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            owner.SendMessage(methodName, value, options);
        }

        public void BroadcastMessage(string methodName, SendMessageOptions options)
        {
            owner.BroadcastMessage(methodName, options);
        }

        public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
        {
            owner.BroadcastMessage(methodName, value, options);
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field, so setting it calls no OnEnable or OnDisable, which Unity's
        /// enabled property does on a MonoBehaviour.
        /// </summary>
        public bool enabled = true;
    }

    public class Coroutine
    {
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal MonoBehaviour owner;
        internal string methodName;
        internal object waitFor;
        internal float resumeAt;
        internal int startFrame;
        internal bool done;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine, null);
        }

        /// <summary>
        /// Finds the method on this class or a base class; a void method runs once.
        /// </summary>
        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            var method = Engine.FindMethod(GetType(), methodName, value != null);
            if (method == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            var result = method.Invoke(this, method.GetParameters().Length == 1 ? new[] { value } : new object[0]);
            var routine = result as IEnumerator;
            if (routine == null)
            {
                return null;
            }
            return Engine.StartCoroutine(this, routine, methodName);
        }

        public void StopCoroutine(string methodName)
        {
            foreach (var c in coroutines)
            {
                if (c.methodName == methodName)
                {
                    c.done = true;
                }
            }
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var c in coroutines)
            {
                if (c.stack.Count > 0 && c.stack.ToArray()[c.stack.Count - 1] == routine)
                {
                    c.done = true;
                }
            }
        }

        public void StopAllCoroutines()
        {
            foreach (var c in coroutines)
            {
                c.done = true;
            }
        }

        public void Invoke(string methodName, float time)
        {
            Engine.timers.Add(new Engine.Timer { owner = this, methodName = methodName, due = Time.time + time, rate = -1 });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.timers.Add(new Engine.Timer { owner = this, methodName = methodName, due = Time.time + time, rate = repeatRate });
        }

        public void CancelInvoke(string methodName)
        {
            Engine.timers.RemoveAll(t => t.owner == (object)this && t.methodName == methodName);
        }
    }
}
