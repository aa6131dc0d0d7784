// Stand-in for Unity's GameObject. Scenes are not written, so Find makes a placeholder object when
// none of that name is active, and engine or stub components are added the first time they are
// asked for; the game's own scripts are only ever put on objects by the host (or cloned).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        /// <summary>
        /// Kept across level loads by DontDestroyOnLoad.
        /// </summary>
        internal bool keep;
        /// <summary>
        /// A scene object takes part in the frame loop; assets (inspector placeholders, prefabs) do not.
        /// </summary>
        internal bool inScene;
        public string tag = "Untagged";
        public int layer;
        readonly Transform transformValue;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            transformValue = new Transform();
            transformValue.owner = this;
            components.Add(transformValue);
            if (Engine.addingToScene)
            {
                inScene = true;
                Engine.objects.Add(this);
            }
        }

        public Transform transform
        {
            get { return transformValue; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return activeSelfValue; }
        }

        public bool activeInHierarchy
        {
            get
            {
                for (var t = transformValue; t != null; t = t.parentValue)
                {
                    if (!t.owner.activeSelfValue)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Unity also sends OnEnable when an object becomes active and OnDisable when it goes
        /// inactive; here only a first Awake is sent on activation.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelfValue = value;
            if (value)
            {
                Engine.AwakeAll(this);
            }
        }

        public T GetComponent<T>() where T : class
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in components)
            {
                if (type.IsInstanceOfType(c) && !c.destroyed)
                {
                    return c;
                }
            }
            // Where Unity would return null, a missing engine component is added and returned.
            if (Engine.IsProjectType(type) || type.IsAbstract)
            {
                return null;
            }
            return AddComponent(type);
        }

        /// <summary>
        /// By name, only components already on the object are found.
        /// </summary>
        public Component GetComponent(string type)
        {
            foreach (var c in components)
            {
                if (c.GetType().Name == type && !c.destroyed)
                {
                    return c;
                }
            }
            return null;
        }

        /// <summary>
        /// Inactive descendants are searched too, while Unity's GetComponentInChildren and
        /// GetComponentsInChildren skip them unless includeInactive is passed. A miss also falls
        /// back to GetComponent, which can add an engine component.
        /// </summary>
        public T GetComponentInChildren<T>() where T : class
        {
            foreach (var c in Engine.Descendants(this))
            {
                foreach (var comp in c.components)
                {
                    if (comp is T && !comp.destroyed)
                    {
                        return (T)(object)comp;
                    }
                }
            }
            return GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>() where T : class
        {
            var found = new List<T>();
            foreach (var c in Engine.Descendants(this))
            {
                foreach (var comp in c.components)
                {
                    if (comp is T && !comp.destroyed)
                    {
                        found.Add((T)(object)comp);
                    }
                }
            }
            return found.ToArray();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.owner = this;
            components.Add(c);
            if (Engine.IsProjectType(type))
            {
                Engine.FillInspectorFields(c);
            }
            if (!Engine.building)
            {
                Engine.AwakeAll(this);
            }
            return c;
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Engine.Deliver(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public void BroadcastMessage(string methodName, SendMessageOptions options)
        {
            BroadcastMessage(methodName, null, options);
        }

        public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (var go in Engine.Descendants(this).ToList())
            {
                if (go.activeInHierarchy)
                {
                    received |= Engine.Deliver(go, methodName, value);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
            }
        }

        /// <summary>
        /// Returns the active scene object of that name, or makes a placeholder for it in the
        /// loaded scene. A clone's name ("X(Clone)") only ever comes from Instantiate, so none is
        /// made for it.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (var go in Engine.objects)
            {
                if (go.name == name && !go.destroyed && go.activeInHierarchy)
                {
                    return go;
                }
            }
            if (name.EndsWith("(Clone)"))
            {
                return null;
            }
            return Engine.NewSceneObject(name);
        }

        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.Where(go => go.tag == tag && !go.destroyed && go.activeInHierarchy).ToArray();
        }
    }
}
