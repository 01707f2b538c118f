// Stand-in for the Unity engine's static services and attributes (the engine is not rebuilt):
// Random, Time, Screen and Input (set by the host), Debug, LayerMask, PlayerPrefs kept in memory.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Random
    {
        static System.Random random = new System.Random();
        public static void InitState(int seed) => random = new System.Random(seed);

        /// <summary>
        /// The max is excluded; an empty range gives min.
        /// </summary>
        public static int Range(int min, int max) => max <= min ? min : min + random.Next(max - min);
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
    }

    public enum KeyCode
    {
        Mouse0 = 323,
    }

    /// <summary>
    /// Mouse button 0 and its position, as the host sets them before a frame.
    /// </summary>
    public static class Input
    {
        static bool held, wasHeld;
        public static Vector3 mousePosition { get; set; }
        public static void SetMouse(bool pressed, Vector3 position)
        {
            held = pressed;
            mousePosition = position;
        }
        /// <summary>
        /// Any key other than Mouse0 reads as up in this stub, where Unity reads the real keyboard
        /// and mouse.
        /// </summary>
        public static bool GetKey(KeyCode key) => key == KeyCode.Mouse0 && held;
        public static bool GetKeyDown(KeyCode key) => key == KeyCode.Mouse0 && held && !wasHeld;
        public static bool GetKeyUp(KeyCode key) => key == KeyCode.Mouse0 && !held && wasHeld;
        internal static void EndFrame() => wasHeld = held;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class LayerMask
    {
        static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Build", "Ruins" };
        public static int NameToLayer(string layerName) => Array.IndexOf(layers, layerName);
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static int GetInt(string key) => prefs.TryGetValue(key, out var v) ? (int)v : 0;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static string GetString(string key) => prefs.TryGetValue(key, out var v) ? (string)v : "";
        public static void SetString(string key, string value) => prefs[key] = value;
        /// <summary>
        /// This writes nothing in the stub, so prefs last only as long as the process, whereas
        /// Unity writes them to disk.
        /// </summary>
        public static void Save() { }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Method)]
    public class ContextMenu : Attribute
    {
        public ContextMenu(string itemName) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }
}
