// Stand-in for the Unity engine's player loop: it keeps the scene's objects, builds the levels and
// prefabs that the host registers, sends the scripts' messages frame by frame and takes the host's
// input. Every frame is 0.02 s with one physics step.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityStandIn
{
    public static class Engine
    {
        public static TextWriter Out = Console.Out;
        public static bool quit;

        internal static List<GameObject> objects = new List<GameObject>();
        internal static bool buildingAsset;
        static List<Component> awaitingAwake;
        static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
        static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, GameObject> loadedPrefabs = new Dictionary<string, GameObject>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly Queue<Action> inputEvents = new Queue<Action>();
        static float lookX, lookY;
        static string typed = string.Empty;
        static readonly Dictionary<(System.Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static void Print(string line) => Out.WriteLine(line);

        // A new world: no objects, no input, screen and network as at start.
        public static void Reset()
        {
            objects.Clear();
            levels.Clear();
            prefabs.Clear();
            loadedPrefabs.Clear();
            toDestroy.Clear();
            inputEvents.Clear();
            Input.held.Clear();
            lookX = lookY = 0;
            typed = string.Empty;
            quit = false;
            Application.level = string.Empty;
            Screen.width = 1280;
            Screen.height = 720;
            Screen.fullScreen = false;
            GUI.focused = null;
            GUI.BeginFrame();
            PlayerPrefs.Forget();
            PhotonNetwork.Reset();
        }

        public static void Level(string name, Action build) => levels[name] = build;
        public static void Prefab(string name, Func<GameObject> build) => prefabs[name] = build;

        internal static GameObject Prefab(string name)
        {
            if (!loadedPrefabs.TryGetValue(name, out var go))
            {
                buildingAsset = true;
                try { go = loadedPrefabs[name] = prefabs[name](); }
                finally { buildingAsset = false; }
            }
            return go;
        }

        // LoadLevel removes every object not kept by DontDestroyOnLoad; additive builds beside them.
        public static void LoadLevel(string name, bool additive)
        {
            Print("level: " + name + (additive ? " (additive)" : string.Empty));
            if (!additive)
            {
                foreach (var o in objects.Where(o => o.transform.parentT == null && !o.kept).ToList()) DestroyNow(o);
                Application.level = name;
                GUI.focused = null;
            }
            Build(levels[name]);
        }

        // Awake comes once all the new objects stand, so each finds its neighbours.
        static T Build<T>(Func<T> build)
        {
            var outer = awaitingAwake;
            awaitingAwake = new List<Component>();
            T made;
            try { made = build(); }
            finally
            {
                var built = awaitingAwake;
                awaitingAwake = outer;
                foreach (var c in built.Where(c => !c.destroyed)) Send(c, "Awake");
            }
            return made;
        }

        static void Build(Action build) => Build(() => { build(); return 0; });

        internal static void Added(Component c)
        {
            if (!(c is MonoBehaviour) || c.gameObject.asset) return;
            if (awaitingAwake != null) awaitingAwake.Add(c);
            else Send(c, "Awake");
        }

        // A copy of an object with its children and components; setup runs before their Awake.
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Action<GameObject> setup)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var copy = Build(() =>
            {
                var go = CopyTree(source, null);
                go.name = source.name + "(Clone)";
                if (position != null)
                {
                    go.transform.position = position.Value;
                    go.transform.rotation = rotation.Value;
                }
                setup?.Invoke(go);
                return go;
            });
            return original is Component c ? copy.GetComponent(c.GetType()) : copy;
        }

        static GameObject CopyTree(GameObject source, Transform parent)
        {
            var go = new GameObject(source.name) { layer = source.layer };
            var t = go.transform;
            t.localPosition = source.transform.localPosition;
            t.localRotation = source.transform.localRotation;
            t.localScale = source.transform.localScale;
            if (parent != null) t.Attach(parent);
            foreach (var c in source.components.Skip(1))
            {
                var copy = c.CopyTo(go);
                if (copy is MonoBehaviour mb) mb.started = false;
                go.components.Add(copy);
                Added(copy);
            }
            foreach (var child in source.transform.children) CopyTree(child.gameObject, t);
            return go;
        }

        internal static void Destroy(Object o) => toDestroy.Add(o);

        static void DestroyNow(Object o)
        {
            if (o is Component c && !(o is Transform))
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            var go = o as GameObject ?? ((Component)o).gameObject;
            foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
            go.destroyed = true;
            go.components.ForEach(x => x.destroyed = true);
            go.transform.parentT?.children.Remove(go.transform);
            objects.Remove(go);
        }

        public static IEnumerable<T> Live<T>() where T : Component =>
            objects.Where(o => !o.destroyed).SelectMany(o => o.components).OfType<T>().Where(c => !c.destroyed).ToList();

        // A script's method by name, public or not, as Unity and Photon find them.
        public static MethodInfo Method(Component c, string name)
        {
            var key = (c.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return m;
        }

        // Calls a script's message, as Unity does, printing the script's exception and going on.
        static void Send(Component c, string method)
        {
            var m = Method(c, method);
            if (m != null) Call(c, m, new object[0]);
        }

        public static object Call(Component c, MethodInfo m, object[] args)
        {
            try { return m.Invoke(c, args); }
            catch (TargetInvocationException e)
            {
                var inner = e.InnerException;
                Print("exception in " + c.GetType().Name + "." + m.Name + ": " + inner.GetType().Name + ": " + inner.Message
                      + " " + inner.StackTrace?.Split('\n')[0].Trim());
                return null;
            }
        }

        // Sends a message to every live script that has it, as SendMessage does.
        internal static void Broadcast(string method, params object[] args)
        {
            // Reaches the scripts of every object, unlike Unity's SendMessage, which reaches only
            // the scripts of one object.
            foreach (var mb in Live<MonoBehaviour>())
            {
                var m = Method(mb, method);
                if (m != null && !mb.destroyed) Call(mb, m, m.GetParameters().Length == args.Length ? args : new object[0]);
            }
        }

        public static void RunFrame()
        {
            Input.down.Clear();
            Input.up.Clear();
            Event.current = new Event();
            GUI.click = null;
            if (inputEvents.Count > 0) inputEvents.Dequeue()();
            Input.mouseX = lookX;
            Input.mouseY = lookY;
            lookX = lookY = 0;
            GUI.typed = typed;
            typed = string.Empty;

            PhotonNetwork.Service();
            // Start is sent here to disabled scripts too, unlike Unity, which waits until a script
            // is enabled.
            foreach (var mb in Live<MonoBehaviour>().Where(b => !b.started))
            {
                mb.started = true;
                if (!mb.destroyed) Send(mb, "Start");
            }
            Each("Update");
            // FixedUpdate and the physics step come after Update here; Unity runs them before
            // Update in a frame.
            Each("FixedUpdate");
            foreach (var rb in Live<Rigidbody>()) rb.Step(Time.deltaTime);
            Each("LateUpdate");
            GUI.BeginFrame();
            // OnGUI is called once a frame here with the frame's one event, unlike Unity, which
            // calls it for layout, repaint and each input event.
            Each("OnGUI");
            // Destruction waits until after OnGUI here; Unity finishes it after the Update loop,
            // before rendering.
            foreach (var o in toDestroy.ToList().Where(o => !o.destroyed)) DestroyNow(o);
            toDestroy.Clear();
        }

        static void Each(string method)
        {
            foreach (var mb in Live<MonoBehaviour>())
                if (!mb.destroyed && mb.started && mb.enabled) Send(mb, method);
        }

        public static KeyCode Key(string name) =>
            name.ToLowerInvariant() == "enter" ? KeyCode.Return : (KeyCode)Enum.Parse(typeof(KeyCode), name.Replace(" ", string.Empty), true);

        // Input for the next frames: one key or click a frame, in the order given.
        public static void Press(KeyCode key) => inputEvents.Enqueue(() =>
        {
            Input.held.Add(key);
            Input.down.Add(key);
            Event.current = KeyEvent(key, EventType.KeyDown, EventType.MouseDown);
            // A locked cursor sits in the middle of the screen.
            if (key >= KeyCode.Mouse0) GUI.click = new Vector2(Screen.width / 2, Screen.height / 2);
        });

        public static void Release(KeyCode key) => inputEvents.Enqueue(() =>
        {
            Input.held.Remove(key);
            Input.up.Add(key);
            Event.current = KeyEvent(key, EventType.KeyUp, EventType.MouseUp);
        });

        static Event KeyEvent(KeyCode key, EventType keyType, EventType mouseType)
        {
            bool mouse = key >= KeyCode.Mouse0;
            return new Event { type = mouse ? mouseType : keyType, keyCode = mouse ? KeyCode.None : key, button = mouse ? key - KeyCode.Mouse0 : 0 };
        }

        public static void Click(float x, float y) => inputEvents.Enqueue(() =>
        {
            Event.current = new Event { type = EventType.MouseDown };
            GUI.click = new Vector2(x, y);
        });

        public static void Look(float dx, float dy)
        {
            lookX += dx;
            lookY += dy;
        }

        public static void Type(string text) => typed += text;

        public static IReadOnlyList<GUI.Item> Drawn => GUI.drawn;

        public static string Describe(GameObject go)
        {
            var t = go.transform;
            string s = go.name + " position " + t.position + " euler " + t.eulerAngles + " scale " + t.localScale;
            var r = go.renderer;
            if (r != null)
                s += " renderer " + (r.enabled ? "on" : "off") + string.Concat(r.material.colors.Select(p => " " + p.Key + " " + p.Value));
            return s;
        }
    }
}
