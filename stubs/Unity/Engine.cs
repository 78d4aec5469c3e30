// Stand-in for the Unity engine: the player loop. Engine.Frame() runs one frame as the engine
// does (Start, Update, coroutines, LateUpdate, OnGUI, end of frame, pending destroys); the
// example and the tests call it in place of the engine. Engine.Reset() empties the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Awake and OnEnable come through Activate when a component's object becomes active, Start in
    /// the first Frame where the behaviour is live, and OnDisable and OnDestroy through Finish on
    /// destruction. A coroutine is a stack of enumerators: Step runs the top one until it yields
    /// something other than an enumerator, pushing yielded enumerators and popping finished ones,
    /// and ResumeCoroutines steps it again once Ready finds its wait over. Destroy only queues an
    /// object unless asked for immediate destruction, and Frame destroys the queue at its end.
    /// Clone builds a hierarchy silently, then sends activation messages through ActiveChanged.
    /// </summary>
    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitingFor;
        internal float resumeTime;
        internal int yieldFrame;
        internal bool stopped;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; } = 1f / 60f;
        public static float unscaledDeltaTime { get; internal set; } = 1f / 60f;
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static float realtimeSinceStartup => (float)Engine.clock.Elapsed.TotalSeconds;
    }

    public static class Engine
    {
        internal static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();

        private static readonly List<GameObject> scene = new List<GameObject>();
        private static readonly HashSet<Component> awoken = new HashSet<Component>();
        private static readonly HashSet<Behaviour> started = new HashSet<Behaviour>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<Object> pendingDestroy = new List<Object>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Exceptions thrown by engine messages; the engine logs them and goes on.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        /// <summary>Runs one frame of deltaTime seconds (a 60 fps frame when not given).</summary>
        public static void Frame(float deltaTime = 1f / 60f)
        {
            Time.unscaledDeltaTime = deltaTime;
            // deltaTime is never capped here; Unity limits it to Time.maximumDeltaTime, a third of
            // a second by default.
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.unscaledTime += deltaTime;
            Time.frameCount++;

            foreach (Behaviour b in Live().Where(b => !started.Contains(b)))
            {
                started.Add(b);
                object result = Send(b, "Start");
                if (result is IEnumerator routine && b is MonoBehaviour mb)
                    StartCoroutine(mb, routine);
            }
            // No FixedUpdate is sent and no physics step runs in this stub; Unity calls
            // FixedUpdate at its fixed timestep before Update.
            foreach (Behaviour b in Live())
                Send(b, "Update");
            ResumeCoroutines(false);
            foreach (Behaviour b in Live())
                Send(b, "LateUpdate");
            foreach (Behaviour b in Live())
                Send(b, "OnGUI");
            ResumeCoroutines(true);
            foreach (Object o in pendingDestroy.ToList())
                DestroyNow(o);
            pendingDestroy.Clear();
        }

        public static void Frames(int count, float deltaTime = 1f / 60f)
        {
            for (int i = 0; i < count; i++)
                Frame(deltaTime);
        }

        /// <summary>Runs frames until the given number of seconds has passed.</summary>
        public static void Run(float seconds, float deltaTime = 1f / 60f)
        {
            float end = Time.time + seconds;
            while (Time.time < end - 1e-6f)
                Frame(deltaTime);
        }

        /// <summary>Restarts the player: destroys every object in the scene, unloads the assets,
        /// reads PlayerPrefs again from its file and starts the clock again.</summary>
        public static void Reset()
        {
            Resources.UnloadAll();
            PlayerPrefs.FilePath = PlayerPrefs.FilePath;
            foreach (GameObject go in scene.Where(g => g.transform.parent == null).ToList())
                DestroyNow(go);
            pendingDestroy.Clear();
            coroutines.Clear();
            Exceptions.Clear();
            Time.time = 0f;
            Time.unscaledTime = 0f;
            Time.frameCount = 0;
            Time.timeScale = 1f;
        }

        internal static void Register(GameObject go)
        {
            scene.Add(go);
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            return scene.Where(g => !g.isAsset).ToList();
        }

        private static List<Behaviour> Live()
        {
            return scene.Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<Behaviour>())
                .Where(b => b.enabled && awoken.Contains(b))
                .ToList();
        }

        private static MethodInfo FindMessage(Type type, string name)
        {
            if (messages.TryGetValue((type, name), out MethodInfo found))
                return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (found != null)
                    break;
            }
            messages[(type, name)] = found;
            return found;
        }

        /// <summary>Calls a script's message (Awake, Start, Update, ...) if it has one.</summary>
        internal static object Send(object target, string message)
        {
            MethodInfo method = FindMessage(target.GetType(), message);
            if (method == null)
                return null;
            try
            {
                return method.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
                return null;
            }
        }

        internal static void Report(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogException(e);
        }

        /// <summary>Awake (once) and OnEnable for a component whose object is active.</summary>
        internal static void Activate(Component c)
        {
            if (awoken.Add(c))
                Send(c, "Awake");
            if (c is Behaviour b && b.enabled && !c.destroyed && c.gameObject.activeInHierarchy)
                Send(c, "OnEnable");
        }

        internal static void EnabledChanged(Behaviour b, bool enabled)
        {
            if (enabled)
                Activate(b);
            else
                Send(b, "OnDisable");
        }

        /// <summary>Sends the messages for objects whose active-in-hierarchy state changed.</summary>
        internal static void ActiveChanged(List<GameObject> tree, bool[] before)
        {
            for (int i = 0; i < tree.Count; i++)
            {
                GameObject go = tree[i];
                bool now = go.activeInHierarchy;
                if (now == before[i])
                    continue;
                foreach (Component c in go.components.ToList())
                {
                    if (now)
                        Activate(c);
                    else if (c is Behaviour b && b.enabled && awoken.Contains(c))
                        Send(c, "OnDisable");
                }
                if (!now)
                    coroutines.RemoveAll(co => co.owner.gameObject == go);
            }
        }

        internal static void Destroy(Object obj, bool immediate)
        {
            if (obj == null)
                return;
            if (immediate)
                DestroyNow(obj);
            else if (!pendingDestroy.Contains(obj))
                pendingDestroy.Add(obj);
        }

        private static void DestroyNow(Object obj)
        {
            if (obj == null)
                return;
            if (obj is GameObject go)
            {
                List<GameObject> tree = go.transform.Tree().Select(t => t.gameObject).ToList();
                foreach (GameObject g in tree)
                    foreach (Component c in g.components.ToList())
                        Finish(c, g.activeInHierarchy);
                go.transform.parent?.children.Remove(go.transform);
                foreach (GameObject g in tree)
                {
                    g.destroyed = true;
                    scene.Remove(g);
                }
            }
            else if (obj is Component c && !(c is Transform))
            {
                Finish(c, c.gameObject.activeInHierarchy);
                c.gameObject.components.Remove(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        private static void Finish(Component c, bool active)
        {
            if (active && c is Behaviour b && b.enabled && awoken.Contains(c))
                Send(c, "OnDisable");
            if (awoken.Contains(c))
                Send(c, "OnDestroy");
            coroutines.RemoveAll(co => co.owner == c);
            awoken.Remove(c);
            if (c is Behaviour behaviour)
                started.Remove(behaviour);
            c.destroyed = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine(owner, routine);
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return co;
            }
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine co in coroutines.Where(co => co.owner == owner && (routine == null || co.stack.Contains(routine))))
                co.stopped = true;
        }

        private static bool Ready(Coroutine co, bool endOfFrame)
        {
            if (co.waitingFor is WaitForEndOfFrame)
                return endOfFrame;
            if (endOfFrame || Time.frameCount <= co.yieldFrame)
                return false;
            switch (co.waitingFor)
            {
                case WaitForSeconds _:
                    return Time.time >= co.resumeTime - 1e-6f;
                case Coroutine inner:
                    return inner.done || inner.stopped;
                // Any other yielded value, WaitForFixedUpdate included, resumes in the next
                // frame's pass just as null does; in Unity WaitForFixedUpdate waits for the next
                // physics step.
                default:
                    return true;
            }
        }

        private static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.stopped || co.done)
                    coroutines.Remove(co);
                else if (Ready(co, endOfFrame))
                    Step(co);
            }
        }

        /// <summary>Runs a coroutine up to its next yield and notes what it waits for.</summary>
        private static void Step(Coroutine co)
        {
            while (!co.stopped)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Report(e);
                    more = false;
                    co.stack.Clear();
                    co.stack.Push(top);
                }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0)
                    {
                        co.done = true;
                        coroutines.Remove(co);
                        return;
                    }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.waitingFor = current;
                co.yieldFrame = Time.frameCount;
                if (current is WaitForSeconds wait)
                    co.resumeTime = Time.time + wait.seconds;
                return;
            }
            coroutines.Remove(co);
        }

        /// <summary>Copies an object as Instantiate does: the whole hierarchy of a game object with
        /// its components and serialized fields, references into the copied tree pointing into
        /// the copy.</summary>
        internal static Object Clone(Object original, Transform parent, bool worldPositionStays)
        {
            if (original == null)
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            var map = new Dictionary<Object, Object>();
            if (source == null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                map[original] = copy;
                Serialization.CopyFields(original, copy, map);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject root = CloneTree(source, map);
            foreach (KeyValuePair<Object, Object> pair in map.ToList())
                if (pair.Key is Component)
                    Serialization.CopyFields(pair.Key, pair.Value, map);
            root.name = source.name + "(Clone)";
            root.SetActiveSilently(source.activeSelf);
            var tree = root.transform.Tree().Select(t => t.gameObject).ToList();
            bool[] before = tree.Select(_ => false).ToArray();
            if (parent != null)
            {
                root.transform.SetParentSilently(parent);
                if (worldPositionStays)
                    root.transform.position = source.transform.position;
            }
            ActiveChanged(tree, before);
            return map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name);
            copy.SetActiveSilently(source.activeSelf);
            copy.layer = source.layer;
            copy.tag = source.tag;
            map[source] = copy;
            if (source.transform is RectTransform)
                copy.transform.ReplaceWith(new RectTransform());
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Skip(1))
                map[c] = copy.AddComponentSilently(c.GetType());
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, map).transform.SetParentSilently(copy.transform);
            return copy;
        }
    }
}
