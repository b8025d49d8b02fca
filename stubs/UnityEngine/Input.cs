// Stand-in for the Unity engine's input, cursor, application, preferences, log, layers and resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { None, Space, Escape, A, D, F, G, S, W, UpArrow, DownArrow, LeftArrow, RightArrow, Mouse0, Mouse1 }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        static float scroll;

        // Screen pixels; the start program sets it.
        public static Vector3 mousePosition { get; set; }

        // The start program presses and lets go of keys and the mouse buttons (Mouse0 is the left one).
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed && held.Add(key))
                down.Add(key);
            if (!pressed)
                held.Remove(key);
        }

        // The wheel turned by steps for one frame.
        public static void SetScroll(float steps) { scroll = steps; }

        internal static void EndFrame()
        {
            down.Clear();
            scroll = 0;
        }

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyDown(string name) => GetKeyDown(Enum.Parse<KeyCode>(name, true));
        public static bool GetMouseButton(int button) => held.Contains(KeyCode.Mouse0 + button);

        static float Axis(KeyCode minus, KeyCode altMinus, KeyCode plus, KeyCode altPlus)
        {
            return (held.Contains(plus) || held.Contains(altPlus) ? 1 : 0) - (held.Contains(minus) || held.Contains(altMinus) ? 1 : 0);
        }

        public static float GetAxisRaw(string axisName)
        {
            if (axisName == "Horizontal")
                return Axis(KeyCode.A, KeyCode.LeftArrow, KeyCode.D, KeyCode.RightArrow);
            if (axisName == "Vertical")
                return Axis(KeyCode.S, KeyCode.DownArrow, KeyCode.W, KeyCode.UpArrow);
            return axisName == "Mouse ScrollWheel" ? scroll * 0.1f : 0;
        }

        public static float GetAxis(string axisName) => GetAxisRaw(axisName);
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class Application
    {
        // The start program ends when this is raised.
        public static event Action quitting;
        public static void Quit() { quitting?.Invoke(); }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public static float GetFloat(string key) => floats.TryGetValue(key, out float v) ? v : 0;
        public static void SetFloat(string key, float value) { floats[key] = value; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public struct LayerMask
    {
        // The project's layer names; the start program names its own, from 8 on.
        public static readonly string[] layerNames = new string[32];
        static LayerMask() { layerNames[0] = "Default"; }
        public static int NameToLayer(string layerName) => Array.IndexOf(layerNames, layerName);
    }

    public class Sprite : Object { }

    public class Material : Object { }

    /// <summary>
    /// Reads the placeholder files under the game's Resources folder beside the program: a .png is a
    /// Sprite named after its file, a .mat a Material, and a folder gives its files in name order.
    /// </summary>
    public static class Resources
    {
        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        static T Make<T>(string file) where T : Object, new() => new T { name = Path.GetFileNameWithoutExtension(file) };

        public static T Load<T>(string path) where T : Object, new()
        {
            string dir = Path.GetDirectoryName(Path.Combine(Root, path));
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            return file == null ? null : Make<T>(file);
        }

        public static T[] LoadAll<T>(string path) where T : Object, new()
        {
            string dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir))
                return new T[0];
            return Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal).Select(Make<T>).ToArray();
        }
    }
}
