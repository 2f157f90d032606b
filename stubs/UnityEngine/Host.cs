// Part of the engine stand-in (stubs/UnityEngine): the player loop, driven by the host program.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        internal class Call
        {
            public MonoBehaviour target;
            public string method;
            public double time;
            public float repeat;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly List<Call> invokes = new List<Call>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();
        internal static string pendingScene, sceneName;
        static bool building, initDone;

        public static bool QuitRequested { get; internal set; }
        public static IEnumerable<GameObject> SceneObjects => objects.Where(InScene).ToArray();

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        public static void Start(string firstScene)
        {
            Load(firstScene);
            if (initDone)
                return;
            initDone = true;
            try
            {
                Assembly.Load("Assembly-CSharp");
            }
            catch (Exception)
            {
            }
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic && !a.FullName.StartsWith("System") && !a.FullName.StartsWith("Microsoft") && !a.FullName.StartsWith("xunit")))
            {
                Type[] types;
                try
                {
                    types = a.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types.Where(t => t != null).ToArray();
                }
                // Every static method with RuntimeInitializeOnLoadMethod runs here once, after the
                // first scene has been built and awoken, whatever load type the attribute names;
                // Unity runs the BeforeSceneLoad and earlier types before the first scene loads.
                foreach (Type t in types)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute)))
                            Run(m, null);
            }
        }

        public static void Step()
        {
            // Time moves by the fixed step each frame, however much real time has passed, unlike
            // Unity's frame time.
            Time.now += Time.step;
            Time.frameCount++;
            Input.NextFrame();
            List<Component> live = Behaviours();
            foreach (Component c in live)
                if (!c.started && c.enabledCalled)
                {
                    c.started = true;
                    Send(c, "Start");
                }
            // Physics moves once per frame, and no FixedUpdate message is sent to behaviours,
            // whereas Unity sends FixedUpdate on its own fixed timestep, zero or more times a
            // frame.
            Rigidbody.StepAll();
            foreach (Component c in live)
                if (c.started && c.enabledCalled)
                    Send(c, "Update");
            foreach (Call call in invokes.ToArray())
            {
                if (call.time > Time.now + 1e-6 || !invokes.Contains(call))
                    continue;
                if (call.repeat > 0)
                    call.time += call.repeat;
                else
                    invokes.Remove(call);
                MethodInfo m = Method(call.target.GetType(), call.method);
                if (m == null)
                    Debug.LogError("Trying to Invoke method: " + call.target.GetType().Name + "." + call.method + " couldn't be called.");
                else
                    Run(m, call.target);
            }
            foreach (Component c in Behaviours())
                if (c.started && c.enabledCalled)
                    Send(c, "LateUpdate");
            Flush();
            if (pendingScene != null)
                Load(pendingScene);
        }

        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null)
                    Kill(go);
            Flush();
            objects.Clear();
            invokes.Clear();
            scenes.Clear();
            Collider.ForgetAll();
            Rigidbody.ForgetAll();
            pendingScene = sceneName = null;
            initDone = QuitRequested = false;
            Time.now = 0;
            Time.frameCount = 0;
            Input.Clear();
            PlayerPrefs.cache = null;
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
        }

        public static void Prefab(GameObject go)
        {
            go.prefab = true;
            go.SetActive(false);
        }

        public static void SetKey(KeyCode key, bool down)
        {
            if (down == Input.held.Contains(key))
                return;
            if (down)
            {
                Input.held.Add(key);
                Input.pressed.Add(key);
            }
            else
            {
                Input.held.Remove(key);
                Input.released.Add(key);
            }
        }

        public static void SetMouseButton(int button, bool down)
        {
            if (down == Input.buttons[button])
                return;
            Input.buttons[button] = down;
        }

        public static void MoveMouse(float dx, float dy)
        {
            Input.nextX += dx;
            Input.nextY += dy;
        }

        static bool InScene(GameObject go) => !go.destroyed && !go.transform.root.gameObject.prefab;

        internal static IEnumerable<T> Find<T>(bool includeInactive) where T : Object
        {
            foreach (GameObject go in objects.ToArray())
                if (InScene(go) && (includeInactive || go.activeInHierarchy))
                {
                    if (go is T g)
                        yield return g;
                    foreach (T c in go.components.OfType<T>())
                        yield return c;
                }
        }

        static List<Component> Behaviours()
        {
            List<Component> list = new List<Component>();
            foreach (GameObject go in objects.ToArray())
                foreach (Component c in go.components)
                    if (c is MonoBehaviour && c.enabledCalled)
                        list.Add(c);
            return list;
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m))
                return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethod);
            return methods[(type, name)] = m;
        }

        static void Run(MethodInfo m, object target, object arg = null)
        {
            try
            {
                m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static void Send(Component c, string message, object arg = null)
        {
            MethodInfo m = c is MonoBehaviour ? Method(c.GetType(), message) : null;
            if (m != null)
                Run(m, c, arg);
        }

        internal static void SendAll(GameObject go, string message, object arg)
        {
            foreach (Component c in go.components.ToArray())
                Send(c, message, arg);
        }

        // Runs Awake, OnEnable and OnDisable as the object's activity and the components' enabled flags require.
        internal static void Refresh(GameObject go, bool deep)
        {
            // While a scene is being built, no Awake or OnEnable runs; Load calls them for every
            // object after the build, whereas Unity calls Awake at once when a component is added
            // to an active object.
            if (building || go.destroyed)
                return;
            foreach (Component c in go.components.ToArray())
            {
                bool live = go.activeInHierarchy && !c.destroyed;
                if (live && !c.awoken)
                {
                    c.awoken = true;
                    Send(c, "Awake");
                }
                live = go.activeInHierarchy && !c.destroyed && (!(c is Behaviour b) || b.enabled);
                if (live != c.enabledCalled)
                {
                    c.enabledCalled = live;
                    Send(c, live ? "OnEnable" : "OnDisable");
                }
            }
            if (deep)
                foreach (Transform child in go.transform.children.ToArray())
                    Refresh(child.gameObject, true);
        }

        internal static void Flush()
        {
            while (doomed.Count > 0)
            {
                Object o = doomed[0];
                doomed.RemoveAt(0);
                if (o.destroyed)
                    continue;
                if (o is GameObject go)
                    Kill(go);
                else if (o is Component c && !(c is Transform))
                {
                    End(c);
                    c.go.components.Remove(c);
                    Forget(c);
                }
                else if (!(o is Component))
                    o.destroyed = true;
            }
        }

        static void Kill(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray())
                Kill(child.gameObject);
            foreach (Component c in go.components.ToArray())
                End(c);
            go.transform.Attach(null);
            foreach (Component c in go.components)
                Forget(c);
            go.destroyed = true;
            objects.Remove(go);
        }

        static void End(Component c)
        {
            if (c.enabledCalled)
            {
                c.enabledCalled = false;
                Send(c, "OnDisable");
            }
            if (c.awoken)
                Send(c, "OnDestroy");
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            invokes.RemoveAll(i => i.target == c);
            if (c is Collider col)
                Collider.Forget(col);
            if (c is Rigidbody r)
                Rigidbody.Forget(r);
        }

        static void Load(string name)
        {
            pendingScene = null;
            if (!scenes.TryGetValue(name, out Action build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered.");
                return;
            }
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.keep && !go.prefab)
                    Kill(go);
            Flush();
            sceneName = name;
            building = true;
            try
            {
                build();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject go in objects.ToArray())
                Refresh(go, false);
            foreach (UnityAction<Scene, LoadSceneMode> handler in SceneManager.Handlers())
                try
                {
                    handler(SceneManager.GetActiveScene(), LoadSceneMode.Single);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
        }

        internal static Object Clone(Object original, Transform parent, bool placed, Vector3 position, Quaternion rotation)
        {
            GameObject src = original is Component oc ? oc.gameObject : original as GameObject;
            if (src == null)
            {
                Object copy = original.Copy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = Tree(src, map);
            root.name = src.name + "(Clone)";
            // A prefab's root is stored inactive, so its clone is always made active, and an
            // inactive flag set on the root before Prefab is lost; in Unity, instantiating an
            // inactive prefab gives an inactive clone.
            root.active = src.prefab || src.active;
            foreach (KeyValuePair<Object, Object> pair in map.ToArray())
                if (pair.Key is Component from && !(from is Transform))
                    Copy(from, (Component)pair.Value, map);
            root.transform.Attach(parent);
            if (placed)
            {
                root.transform.position = position;
                root.transform.rotation = rotation;
            }
            Refresh(root, true);
            return map[original];
        }

        static GameObject Tree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name) { active = src.active, tag = src.tag };
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components)
                if (!(c is Transform))
                {
                    Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                    n.go = go;
                    go.components.Add(n);
                    map[c] = n;
                }
            foreach (Transform child in src.transform.children)
                Tree(child.gameObject, map).transform.Attach(go.transform);
            return go;
        }

        static void Copy(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (!fields.TryGetValue(from.GetType(), out FieldInfo[] list))
            {
                List<FieldInfo> found = new List<FieldInfo>();
                // Every instance field not marked NonSerialized is copied, private and readonly
                // ones included, whereas Unity copies only the fields it serializes: public ones
                // and those marked SerializeField.
                for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                    found.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(f => (f.Attributes & FieldAttributes.NotSerialized) == 0));
                fields[from.GetType()] = list = found.ToArray();
            }
            foreach (FieldInfo f in list)
                f.SetValue(to, Map(f.GetValue(from), map));
        }

        // Shallow copy of a field value; references into the cloned hierarchy point to the clones, lists and arrays are copied.
        static object Map(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o)
                return map.TryGetValue(o, out Object n) ? n : o;
            if (v is UnityEventBase e)
                return e.Clone(map);
            if (v is Array a && a.Rank == 1 && !a.GetType().GetElementType().IsValueType)
            {
                Array b = (Array)a.Clone();
                for (int i = 0; i < b.Length; i++)
                    b.SetValue(Map(a.GetValue(i), map), i);
                return b;
            }
            if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList m = (IList)Activator.CreateInstance(v.GetType());
                foreach (object x in l)
                    m.Add(Map(x, map));
                return m;
            }
            // Every other value is shared. An array of value types, or an instance of a plain
            // serializable class, ends up as the same object in the original and the clone,
            // whereas Unity gives the clone its own copy.
            return v;
        }
    }
}
