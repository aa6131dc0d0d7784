// Stand-in for the engine's player loop: the hooks the host calls (scenes, frames, pointer, keys,
// Resources prefabs) and the frame order. Not part of Unity's API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Timer
        {
            public MonoBehaviour owner;
            public string methodName;
            public float due;
            public float rate;
        }

        public const float FrameStep = 1f / 30f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        internal static readonly List<Timer> timers = new List<Timer>();
        internal static readonly List<Coroutine> running = new List<Coroutine>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static readonly HashSet<Renderer> visible = new HashSet<Renderer>();
        internal static bool addingToScene = true;
        internal static bool building;
        internal static string pendingLevel;
        public static int frameCount;
        /// <summary>
        /// Set by Application.Quit; the host ends when it sees it.
        /// </summary>
        public static bool quitRequested;
        /// <summary>
        /// Every error and exception logged, so a run or a test can see them.
        /// </summary>
        public static readonly List<string> errors = new List<string>();
        /// <summary>
        /// Where Debug.Log and the stand-ins' lines go.
        /// </summary>
        public static Action<string> output = Console.WriteLine;

        /// <summary>
        /// The object under the finger (or the gamepad cursor), set by the host.
        /// </summary>
        public static GameObject pointed;

        /// <summary>
        /// Registers the builder that makes a scene's objects when the level of that name loads.
        /// </summary>
        public static void Scene(string name, Action builder)
        {
            scenes[name] = builder;
        }

        public static void Resource(string path, Object asset)
        {
            resources[path] = asset;
        }

        /// <summary>
        /// Makes an asset object (a prefab): it is not in a scene, so it gets no frames, and
        /// Instantiate puts copies of it in the scene.
        /// </summary>
        public static GameObject Prefab(string name)
        {
            var adding = addingToScene;
            addingToScene = false;
            var go = new GameObject(name);
            addingToScene = adding;
            return go;
        }

        /// <summary>
        /// Clears everything, as a new start of the game would (PlayerPrefs stay on disk).
        /// </summary>
        public static void Reset()
        {
            objects.Clear();
            destroyQueue.Clear();
            timers.Clear();
            running.Clear();
            visible.Clear();
            resources.Clear();
            errors.Clear();
            pendingLevel = null;
            pointed = null;
            quitRequested = false;
            frameCount = 0;
            Time.Reset();
            Input.Reset();
            Application.loadedLevelName = null;
        }

        /// <summary>
        /// Host hook: the scene object of that name, active ones first, without making one.
        /// </summary>
        public static GameObject Existing(string name)
        {
            return objects.Where(go => go.name == name && !go.destroyed).OrderBy(go => go.activeInHierarchy ? 0 : 1).FirstOrDefault();
        }

        /// <summary>
        /// Host hook: a component already on the object, or null; nothing is added.
        /// </summary>
        public static T Peek<T>(GameObject go) where T : Component
        {
            return go.components.OfType<T>().FirstOrDefault(c => !c.destroyed);
        }

        /// <summary>
        /// Host hook: the active scene objects that have a collider.
        /// </summary>
        public static List<GameObject> Colliding()
        {
            return objects.Where(go => !go.destroyed && go.activeInHierarchy && Peek<Collider>(go) != null && Peek<Collider>(go).enabled).ToList();
        }

        /// <summary>
        /// Loads a level now, as the first scene of a start.
        /// </summary>
        public static void Load(string name)
        {
            pendingLevel = name;
            SwitchLevel();
        }

        public static void Press(GameObject target)
        {
            if (target != null)
            {
                pointed = target;
                Input.mousePosition = Camera.main.WorldToScreenPoint(target.transform.position);
            }
            Input.Press();
        }

        public static void Release()
        {
            Input.Release();
        }

        public static void Drag(float dx, float dy)
        {
            Input.Drag(new Vector3(dx, dy, 0));
        }

        public static void Key(KeyCode key, bool down)
        {
            Input.Key(key, down);
        }

        /// <summary>
        /// One frame: Start, Update, coroutines, timers, LateUpdate, visibility, destroys, then a
        /// pending level load.
        /// </summary>
        public static void Frame()
        {
            frameCount++;
            Time.Step();
            foreach (var mb in Behaviours())
            {
                if (!mb.started && mb.awoken && mb.enabled)
                {
                    mb.started = true;
                    Call(mb, "Start", null);
                }
            }
            foreach (var mb in Behaviours())
            {
                if (mb.started && mb.enabled && !mb.destroyed)
                {
                    Call(mb, "Update", null);
                }
            }
            foreach (var c in running.ToList())
            {
                if (c.done || c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
                {
                    c.done = true;
                    continue;
                }
                if (c.startFrame != frameCount && Ready(c))
                {
                    Step(c);
                }
            }
            running.RemoveAll(c => c.done);
            foreach (var t in timers.ToList())
            {
                if (t.owner.destroyed)
                {
                    timers.Remove(t);
                    continue;
                }
                if (Time.time + 0.0001f < t.due)
                {
                    continue;
                }
                if (t.rate > 0)
                {
                    t.due += t.rate;
                }
                else
                {
                    timers.Remove(t);
                }
                Call(t.owner, t.methodName, null);
            }
            foreach (var mb in Behaviours())
            {
                if (mb.started && mb.enabled && !mb.destroyed)
                {
                    Call(mb, "LateUpdate", null);
                }
            }
            Animation.StepAll();
            Visibility();
            foreach (var d in destroyQueue.ToList())
            {
                if (d.Value <= Time.time + 0.0001f)
                {
                    destroyQueue.Remove(d);
                    DestroyNow(d.Key);
                }
            }
            Input.EndFrame();
            if (pendingLevel != null)
            {
                SwitchLevel();
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (var go in objects.ToList())
            {
                if (go.destroyed || !go.activeInHierarchy)
                {
                    continue;
                }
                foreach (var c in go.components.ToList())
                {
                    var mb = c as MonoBehaviour;
                    if (mb != null && !mb.destroyed)
                    {
                        list.Add(mb);
                    }
                }
            }
            return list;
        }

        static void SwitchLevel()
        {
            var name = pendingLevel;
            pendingLevel = null;
            Action builder;
            if (!scenes.TryGetValue(name, out builder))
            {
                Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (var go in objects.ToList())
            {
                if (!go.transform.root.gameObject.keep)
                {
                    DestroyNow(go);
                }
            }
            destroyQueue.RemoveAll(d => d.Key == null);
            Application.loadedLevelName = name;
            pointed = null;
            var before = objects.Count;
            building = true;
            addingToScene = true;
            try
            {
                builder();
            }
            finally
            {
                building = false;
            }
            foreach (var go in objects.Skip(before).ToList())
            {
                AwakeAll(go);
            }
            Application.LevelLoaded();
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed)
            {
                return;
            }
            // Unlike Unity, no OnDisable or OnDestroy message reaches the scripts being destroyed;
            // they are only flagged and taken out of the lists.
            var go = obj as GameObject;
            if (go == null)
            {
                obj.destroyed = true;
                var c = obj as Component;
                if (c != null)
                {
                    c.owner.components.Remove(c);
                }
                return;
            }
            foreach (var d in Descendants(go))
            {
                d.destroyed = true;
                foreach (var c in d.components)
                {
                    c.destroyed = true;
                }
                objects.Remove(d);
            }
            if (pointed == (object)go)
            {
                pointed = null;
            }
        }

        /// <summary>
        /// The object and all below it, parents first.
        /// </summary>
        internal static List<GameObject> Descendants(GameObject go)
        {
            var list = new List<GameObject> { go };
            for (var i = 0; i < list.Count; i++)
            {
                foreach (var c in list[i].transform.Live())
                {
                    list.Add(c.owner);
                }
            }
            return list;
        }

        internal static GameObject NewSceneObject(string name)
        {
            var adding = addingToScene;
            addingToScene = true;
            var go = new GameObject(name);
            addingToScene = adding;
            return go;
        }

        internal static GameObject GameObjectOf(Object obj)
        {
            var go = obj as GameObject;
            if (go != null)
            {
                return go;
            }
            var c = obj as Component;
            return c == null ? null : c.owner;
        }

        /// <summary>
        /// Awake for every script on the object and below it, once, while it is active in a scene.
        /// </summary>
        internal static void AwakeAll(GameObject root)
        {
            if (!root.inScene || building)
            {
                return;
            }
            foreach (var go in Descendants(root))
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                // Only Awake is sent here; Unity would follow each Awake of an enabled script with
                // OnEnable.
                foreach (var c in go.components.ToList())
                {
                    var mb = c as MonoBehaviour;
                    if (mb != null && !mb.awoken && !mb.destroyed)
                    {
                        mb.awoken = true;
                        Call(mb, "Awake", null);
                    }
                }
            }
        }

        internal static bool IsProjectType(Type type)
        {
            var assembly = type.Assembly.GetName().Name;
            return assembly != "UnityEngine" && assembly != "Plugins";
        }

        /// <summary>
        /// Inspector fields: each public field of an engine asset type that is still null gets a
        /// blank placeholder, as a scene would have set it.
        /// </summary>
        internal static void FillInspectorFields(Component script)
        {
            // In Unity, an inspector reference left unassigned compares equal to null. Here it
            // becomes a blank asset, or a component on a new prefab object that never joins the
            // frame loop.
            foreach (var f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!typeof(Object).IsAssignableFrom(f.FieldType) || IsProjectType(f.FieldType) || f.GetValue(script) != null)
                {
                    continue;
                }
                f.SetValue(script, Placeholder(f.FieldType, f.Name));
            }
        }

        internal static Object Placeholder(Type type, string name)
        {
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                var go = Prefab(name);
                return type == typeof(GameObject) ? go : (Object)go.GetComponent(type);
            }
            var asset = (Object)Activator.CreateInstance(type, true);
            asset.name = name;
            return asset;
        }

        internal static Object Clone(Object original)
        {
            var source = GameObjectOf(original);
            if (source == null)
            {
                var copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(original, null);
                copy.destroyed = false;
                return copy;
            }
            var map = new Dictionary<object, object>();
            var adding = addingToScene;
            addingToScene = true;
            var root = CopyTree(source, null, map);
            addingToScene = adding;
            root.name = source.name + "(Clone)";
            foreach (var pair in map)
            {
                var from = pair.Key as Component;
                if (from != null && !(from is Transform))
                {
                    CopyFields(from, (Component)pair.Value, map);
                }
            }
            AwakeAll(root);
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            var go = new GameObject(source.name);
            go.tag = source.tag;
            go.layer = source.layer;
            go.activeSelfValue = source.activeSelfValue;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            if (parent != null)
            {
                go.transform.parentValue = parent;
                parent.children.Add(go.transform);
            }
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (var c in source.components)
            {
                if (c is Transform || c.destroyed)
                {
                    continue;
                }
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.owner = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in source.transform.Live())
            {
                CopyTree(child.owner, go.transform, map);
            }
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            // Every instance field is copied, private and non-serialized ones included, and
            // references into the cloned tree point to the copies. Unity's Instantiate copies only
            // serialized fields; the rest keep what the new instance's initializers give.
            for (var t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    var value = f.GetValue(from);
                    object mapped;
                    if (value != null && map.TryGetValue(value, out mapped))
                    {
                        value = mapped;
                    }
                    f.SetValue(to, value);
                }
            }
            var behaviour = from as Behaviour;
            if (behaviour != null)
            {
                ((Behaviour)to).enabled = behaviour.enabled;
            }
            to.AfterClone();
        }

        internal static MethodInfo FindMethod(Type type, string name, bool hasArg)
        {
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var methods = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && m.GetParameters().Length <= 1).ToList();
                if (methods.Count > 0)
                {
                    return methods.FirstOrDefault(m => m.GetParameters().Length == (hasArg ? 1 : 0)) ?? methods[0];
                }
            }
            return null;
        }

        /// <summary>
        /// Calls the named method by reflection; an IEnumerator result runs as a coroutine. Returns
        /// false when the script has no such method.
        /// </summary>
        internal static bool Call(MonoBehaviour mb, string name, object value)
        {
            var method = FindMethod(mb.GetType(), name, value != null);
            if (method == null)
            {
                return false;
            }
            var parameters = method.GetParameters();
            object[] args = new object[0];
            if (parameters.Length == 1)
            {
                var type = parameters[0].ParameterType;
                if (value != null && !type.IsInstanceOfType(value))
                {
                    Debug.LogError("Failed to call function " + name + " of class " + mb.GetType().Name + ": the argument is a " + value.GetType().Name + ", not a " + type.Name);
                    return true;
                }
                args = new[] { value ?? (type.IsValueType ? Activator.CreateInstance(type) : null) };
            }
            try
            {
                var result = method.Invoke(mb, args) as IEnumerator;
                if (result != null)
                {
                    StartCoroutine(mb, result, name);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        internal static bool Deliver(GameObject go, string name, object value)
        {
            bool received = false;
            foreach (var c in go.components.ToList())
            {
                var mb = c as MonoBehaviour;
                if (mb != null && !mb.destroyed)
                {
                    received |= Call(mb, name, value);
                }
            }
            return received;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, methodName = name, startFrame = frameCount };
            c.stack.Push(routine);
            owner.coroutines.RemoveAll(x => x.done);
            owner.coroutines.Add(c);
            running.Add(c);
            Step(c);
            return c;
        }

        static bool Ready(Coroutine c)
        {
            var w = c.waitFor;
            if (w is WaitForSeconds)
            {
                return Time.time + 0.0001f >= c.resumeAt;
            }
            if (w is Coroutine)
            {
                return ((Coroutine)w).done;
            }
            if (w is WWW)
            {
                return ((WWW)w).isDone;
            }
            if (w is AsyncOperation)
            {
                return ((AsyncOperation)w).isDone;
            }
            // Any other yielded value, null included, resumes on the next frame's coroutine pass
            // after Update. Unity resumes WaitForEndOfFrame and WaitForFixedUpdate at other points
            // of the frame instead.
            return true;
        }

        static void Step(Coroutine c)
        {
            while (!c.done)
            {
                var top = c.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    c.done = true;
                    return;
                }
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0)
                    {
                        c.done = true;
                    }
                    continue;
                }
                var current = top.Current;
                if (current is IEnumerator)
                {
                    c.stack.Push((IEnumerator)current);
                    continue;
                }
                c.waitFor = current;
                if (current is WaitForSeconds)
                {
                    c.resumeAt = Time.time + ((WaitForSeconds)current).seconds;
                }
                return;
            }
        }

        /// <summary>
        /// OnBecameVisible / OnBecameInvisible for objects with a Renderer as they enter or leave
        /// the main camera's orthographic view.
        /// </summary>
        static void Visibility()
        {
            // Only the main camera is tested, as a rectangle of half-height orthographicSize, even
            // when that camera is a perspective one. Only an object's first Renderer counts. Unity
            // raises these callbacks from actual rendering by any camera, including the editor's
            // Scene view.
            var camera = Camera.main;
            var camPos = camera.transform.position;
            float halfH = camera.orthographicSize;
            float halfW = halfH * camera.aspect;
            foreach (var go in objects.ToList())
            {
                var r = go.components.OfType<Renderer>().FirstOrDefault();
                if (r == null)
                {
                    continue;
                }
                var b = r.bounds;
                bool inside = !go.destroyed && go.activeInHierarchy && r.enabled
                    && b.max.x >= camPos.x - halfW && b.min.x <= camPos.x + halfW
                    && b.max.y >= camPos.y - halfH && b.min.y <= camPos.y + halfH;
                if (inside && visible.Add(r))
                {
                    Deliver(go, "OnBecameVisible", null);
                }
                else if (!inside && visible.Remove(r))
                {
                    Deliver(go, "OnBecameInvisible", null);
                }
            }
            visible.RemoveWhere(r => r.destroyed);
        }

        /// <summary>
        /// Particle rule: a ray from the emitter along its facing; the first other object whose
        /// collider bounds it meets gets OnParticleCollision(emitter's GameObject) at once.
        /// </summary>
        internal static void Shoot(Component emitter)
        {
            // Unity's particle collisions come from simulated particles through the Collision
            // module, over time and per particle. Here one ray is cast per call, and only the
            // nearest enabled collider box gets the message.
            var origin = emitter.transform.position;
            var ray = new Ray(origin, emitter.transform.forward);
            GameObject nearest = null;
            float best = float.MaxValue;
            var own = Descendants(emitter.transform.root.gameObject);
            foreach (var go in objects.ToList())
            {
                if (go.destroyed || !go.activeInHierarchy || own.Contains(go))
                {
                    continue;
                }
                var col = go.components.OfType<Collider>().FirstOrDefault();
                float distance;
                if (col != null && col.enabled && col.bounds.IntersectRay(ray, out distance) && distance < best)
                {
                    best = distance;
                    nearest = go;
                }
            }
            if (nearest != null)
            {
                Deliver(nearest, "OnParticleCollision", emitter.gameObject);
            }
        }
    }
}
