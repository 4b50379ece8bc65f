// Stand-in for the Unity engine (UnityEngine): GUI, input, screen, application, time, saved settings
// and resources. The GUI keeps what each frame draws for the host to print; input comes from the host.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityStandIn;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        RightShift = 303, LeftShift, RightControl, LeftControl,
        Mouse0 = 323, Mouse1, Mouse2
    }

    public enum EventType { MouseDown = 0, MouseUp = 1, KeyDown = 4, KeyUp = 5, Repaint = 7 }

    public class Event
    {
        public EventType type = EventType.Repaint;
        public KeyCode keyCode;
        public int button;
        public bool isKey => type == EventType.KeyDown || type == EventType.KeyUp;
        public static Event current = new Event();
        public override string ToString() => "Event:" + type + (isKey ? " " + keyCode : string.Empty);
    }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        internal static float mouseX, mouseY;

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKey(string name) => GetKey(Engine.Key(name));
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        /// <summary>
        /// Gives the raw look distance with no sensitivity and 0 for every other name, unlike
        /// Unity, which reads keys for axes such as Horizontal and throws for an axis that is not
        /// set up.
        /// </summary>
        public static float GetAxis(string axis) => axis == "Mouse X" ? mouseX : axis == "Mouse Y" ? mouseY : 0;
    }

    public class GUIContent
    {
        public string text;
        public GUIContent(string text) { this.text = text; }
    }

    public class GUIStyle
    {
        // Eight pixels a character, one line high.
        public Vector2 CalcSize(GUIContent content) => new Vector2((content.text ?? string.Empty).Length * 8, 20);
    }

    public class GUISkin
    {
        public Font font;
        readonly GUIStyle style = new GUIStyle();
        public GUIStyle GetStyle(string name) => style;
    }

    public enum ScaleMode { StretchToFill, ScaleToFit }

    public static class GUI
    {
        public class Item
        {
            public string kind, text;
            public Rect rect;
            public Color color;
            public override string ToString() => kind + " " + rect + " " + color + " \"" + text + "\"";
        }

        internal static List<Item> drawn = new List<Item>();
        internal static Vector2? click;
        internal static string typed = string.Empty, nextName, focused;
        static bool fieldDrawn;

        public static GUISkin skin = new GUISkin();
        public static int depth;
        public static Color color = new Color(1, 1, 1, 1), backgroundColor = new Color(1, 1, 1, 1);

        internal static void BeginFrame()
        {
            drawn.Clear();
            fieldDrawn = false;
            color = backgroundColor = new Color(1, 1, 1, 1);
        }

        static void Keep(string kind, Rect r, string text) => drawn.Add(new Item { kind = kind, rect = r, color = color, text = text });

        public static void Label(Rect r, string text) => Keep("label", r, text);
        public static void DrawTexture(Rect r, Texture image) => Keep("texture", r, image != null ? image.name : "none");
        /// <summary>
        /// Mode, blending and aspect are ignored, so the kept rectangle is the whole one even where
        /// Unity's ScaleToFit draws inside it.
        /// </summary>
        public static void DrawTexture(Rect r, Texture image, ScaleMode mode, bool alphaBlend, float aspect) => DrawTexture(r, image);
        public static bool Button(Rect r, string text, GUIStyle style) => Button(r, text);

        // The first button drawn under this frame's click takes it.
        public static bool Button(Rect r, string text)
        {
            Keep("button", r, text);
            if (click == null || !r.Contains(click.Value)) return false;
            click = null;
            return true;
        }

        // The focused field, else the first one drawn, takes the frame's typed text.
        public static string TextField(Rect r, string text)
        {
            string controlName = nextName;
            nextName = null;
            if (focused == null ? !fieldDrawn : controlName == focused)
            {
                text += typed;
                typed = string.Empty;
            }
            fieldDrawn = true;
            Keep("field", r, text);
            return text;
        }

        public static void SetNextControlName(string name) => nextName = name;
        public static void FocusControl(string name) => focused = name;
        public static void UnfocusWindow() => focused = null;
    }

    public struct Resolution
    {
        public int width, height;
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
        public static bool fullScreen, showCursor = true, lockCursor;
        /// <summary>
        /// Fixed here; Unity reports the display's resolution.
        /// </summary>
        public static Resolution currentResolution => new Resolution { width = 1920, height = 1080 };

        /// <summary>
        /// Takes effect at once here; Unity switches when the current frame ends.
        /// </summary>
        public static void SetResolution(int w, int h, bool full)
        {
            width = w;
            height = h;
            fullScreen = full;
            Engine.Print("screen: " + w + "x" + h + (full ? " full screen" : " windowed"));
        }
    }

    public static class Application
    {
        internal static string level = string.Empty;
        public static int targetFrameRate;
        public static bool isWebPlayer => false;
        public static string loadedLevelName => level;
        public static void LoadLevel(string name) => Engine.LoadLevel(name, false);
        public static void LoadLevelAdditive(string name) => Engine.LoadLevel(name, true);

        public static void Quit()
        {
            if (!Engine.quit) Engine.Print("quit");
            Engine.quit = true;
        }

        // What the page around the player would be asked.
        public static void ExternalEval(string script) => Engine.Print("page eval: " + script);
        public static void ExternalCall(string function, params object[] args) =>
            Engine.Print("page call: " + function + "(" + string.Join(", ", args.Select(a => Convert.ToString(a, CultureInfo.InvariantCulture))) + ")");
    }

    public static class Time
    {
        /// <summary>
        /// Fixed and not scaled by timeScale, unlike Unity's deltaTime.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float timeScale = 1;
    }

    public static class QualitySettings
    {
        public static int maxQueuedFrames;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print(message?.ToString() ?? "Null");
    }

    public static class Resources
    {
        /// <summary>
        /// An unknown path throws here, where Unity returns null.
        /// </summary>
        public static Object Load(string path) => Engine.Prefab(path);
    }

    // Kept in a file of "key<TAB>value" lines, written on every change.
    public static class PlayerPrefs
    {
        public static string path = System.IO.Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "arena-shooter", "PlayerPrefs.txt");
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values()
        {
            if (values != null) return values;
            values = new Dictionary<string, string>();
            if (File.Exists(path))
                foreach (var line in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(p => p.Length == 2))
                    values[line[0]] = line[1];
            return values;
        }

        internal static void Forget() => values = null;

        static void Set(string key, string value)
        {
            Values()[key] = value;
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(path)));
            File.WriteAllLines(path, values.Select(p => p.Key + "\t" + p.Value));
        }

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Values().TryGetValue(key, out var v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        public static float GetFloat(string key) => Values().TryGetValue(key, out var v) ? float.Parse(v, CultureInfo.InvariantCulture) : 0;
        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, value.ToString("R", CultureInfo.InvariantCulture));
    }
}
