// Stand-in for the Unity engine's player loop (the engine is not rebuilt). Stand-in only: the
// host (play, tests) calls Engine.Frame once a frame and Engine.UnloadScene where a change of
// scene would be.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<Component> components = new List<Component>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static void Register(Component c) => components.Add(c);

        /// <summary>
        /// Calls a lifecycle method by name, private ones and those of base classes included.
        /// </summary>
        internal static void Call(Behaviour b, string method)
        {
            if (!methods.TryGetValue((b.GetType(), method), out var m))
            {
                for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                {
                    m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[(b.GetType(), method)] = m;
            }
            m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        /// <summary>
        /// Awake once, then OnEnable, for a component whose object is active.
        /// </summary>
        internal static void Wake(Component c)
        {
            if (!(c is Behaviour b) || b.destroyed) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
        }

        internal static void Activate(GameObject go, bool on)
        {
            foreach (var c in go.components.ToArray())
            {
                if (on) Wake(c);
                else if (c is Behaviour b && b.awoken && b.enabled && !b.destroyed) Call(b, "OnDisable");
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf) Activate(child.gameObject, on);
            }
        }

        internal static void Destroy(GameObject go)
        {
            if (go.destroyed) return;
            if (go.activeInHierarchy) Activate(go, false);
            go.transform.SetParent(null, false);
            MarkDestroyed(go);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (var c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
        }

        /// <summary>
        /// Runs one frame: Start where due, FixedUpdate, the physics step, Update, LateUpdate.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            components.RemoveAll(c => c.destroyed);
            var behaviours = components.OfType<Behaviour>().ToArray();
            foreach (var b in behaviours)
            {
                if (!b.started && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            Each(behaviours, "FixedUpdate");
            foreach (var body in components.OfType<Rigidbody>().ToArray())
            {
                if (!body.destroyed && body.gameObject.activeInHierarchy) body.Step(deltaTime);
            }
            Each(behaviours, "Update");
            Each(behaviours, "LateUpdate");
            Input.EndFrame();
        }

        static void Each(Behaviour[] behaviours, string method)
        {
            foreach (var b in behaviours)
            {
                if (b.started && b.isActiveAndEnabled) Call(b, method);
            }
        }

        /// <summary>
        /// Destroys every object, as a change of scene does.
        /// </summary>
        public static void UnloadScene()
        {
            foreach (var go in components.Select(c => c.gameObject).Where(g => g.transform.parent == null).Distinct().ToArray())
            {
                Destroy(go);
            }
            components.Clear();
        }
    }
}
