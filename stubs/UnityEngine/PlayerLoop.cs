// Stand-in for the Unity engine (not Unity's code): the frame loop that runs the scripts, and the
// scene manager. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// One frame: Start once for each new active script, then Update, the Invoke calls that are
    /// due, LateUpdate, then the destroys and a pending scene load. An exception in a script is
    /// logged and the frame goes on.
    /// </summary>
    public static class PlayerLoop
    {
        internal class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float due;
        }

        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static List<Invocation> invokes = new List<Invocation>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        /// <summary>The objects in hierarchy order: every one, or the active ones as Unity's finds see them.</summary>
        public static List<GameObject> Objects(bool activeOnly)
        {
            var found = new List<GameObject>();
            var stack = new Stack<Transform>();
            for (int i = roots.Count - 1; i >= 0; i--)
                stack.Push(roots[i]);
            while (stack.Count > 0)
            {
                Transform transform = stack.Pop();
                if (activeOnly && !transform.gameObject.activeSelf)
                    continue;
                found.Add(transform.gameObject);
                for (int i = transform.children.Count - 1; i >= 0; i--)
                    stack.Push(transform.children[i]);
            }
            return found;
        }

        static List<MonoBehaviour> Scripts()
        {
            var scripts = new List<MonoBehaviour>();
            foreach (GameObject gameObject in Objects(true))
                foreach (Component component in gameObject.components)
                    if (component is MonoBehaviour && ((MonoBehaviour)component).enabled)
                        scripts.Add((MonoBehaviour)component);
            return scripts;
        }

        static bool Live(MonoBehaviour script)
        {
            return !script.destroyed && script.enabled && script.gameObject.activeInHierarchy;
        }

        public static void Frame()
        {
            Time.time += Time.deltaTime;
            List<MonoBehaviour> scripts;
            while ((scripts = Scripts()).Exists(s => !s.started))
                foreach (MonoBehaviour script in scripts.FindAll(s => !s.started))
                    if (Live(script) && !script.started)
                    {
                        script.started = true;
                        Call(script, "Start");
                    }
            foreach (MonoBehaviour script in scripts)
                if (Live(script))
                    Call(script, "Update");
            List<Invocation> due = invokes.FindAll(i => i.due <= Time.time);
            invokes.RemoveAll(i => i.due <= Time.time);
            due.Sort((a, b) => a.due.CompareTo(b.due));
            foreach (Invocation invocation in due)
                if (!invocation.target.destroyed)
                    Call(invocation.target, invocation.method);
            foreach (MonoBehaviour script in scripts)
                if (Live(script))
                    Call(script, "LateUpdate");
            DestroyQueued();
            SceneManager.LoadPending();
        }

        /// <summary>Runs frames for the given seconds of game time.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++)
                Frame();
        }

        static void Call(MonoBehaviour script, string name)
        {
            Type type = script.GetType();
            string key = type.FullName + "." + name;
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[key] = method;
            }
            if (method == null)
                return;
            try
            {
                method.Invoke(script, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        static void DestroyQueued()
        {
            List<Object> queue = new List<Object>(destroyQueue);
            destroyQueue.Clear();
            foreach (Object obj in queue)
            {
                GameObject gameObject = obj as GameObject;
                if (gameObject == null || gameObject.destroyed)
                {
                    // This step only flags the object: a queued component gets no OnDestroy call,
                    // unlike Unity, where Destroy on a MonoBehaviour calls OnDestroy.
                    obj.destroyed = true;
                    continue;
                }
                (gameObject.transform.parent == null ? roots : gameObject.transform.parent.children).Remove(gameObject.transform);
                MarkDestroyed(gameObject.transform);
            }
        }

        static void MarkDestroyed(Transform transform)
        {
            foreach (Component component in transform.gameObject.components)
            {
                if (component is MonoBehaviour && ((MonoBehaviour)component).started)
                    Call((MonoBehaviour)component, "OnDestroy");
                component.destroyed = true;
            }
            transform.gameObject.destroyed = true;
            foreach (Transform child in transform.children)
                MarkDestroyed(child);
        }

        internal static void DestroyAll()
        {
            foreach (Transform root in roots.ToArray())
                MarkDestroyed(root);
            roots.Clear();
            invokes.Clear();
        }
    }

    public static class Time
    {
        public static float time;
        /// <summary>
        /// A fixed, settable sixtieth of a second, so Run(1) is 60 frames. In Unity, Time.time and
        /// deltaTime are read-only and deltaTime is measured each frame.
        /// </summary>
        public static float deltaTime = 1f / 60;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    /// <summary>Each scene is built in code by the builder registered under its name.</summary>
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string active = "", pending;

        public static void Register(string name, Action build) { builders[name] = build; }

        public static Scene GetActiveScene() { return new Scene { name = active }; }

        /// <summary>The old scene's objects go and the new one is built at the end of the frame.</summary>
        public static void LoadScene(string name)
        {
            if (!builders.ContainsKey(name))
                throw new ArgumentException("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
            pending = name;
        }

        internal static void LoadPending()
        {
            if (pending == null)
                return;
            PlayerLoop.DestroyAll();
            active = pending;
            pending = null;
            builders[active]();
        }
    }
}
