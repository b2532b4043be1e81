// Stand-in for the Unity engine: MonoBehaviour, its messages and coroutines, the frame loop, Time, Application, Debug; also StandInLog, the stand-ins' log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal bool enableSent;
        internal bool isDestroyed;

        /// <summary>
        /// Only the IEnumerator overload exists here; Unity also starts a coroutine by its method
        /// name.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (isDestroyed || gameObject == null || !gameObject.wasActive)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine coroutine = new Coroutine(this, routine);
            EngineLoop.coroutines.Add(coroutine);
            EngineLoop.Step(coroutine);
            return coroutine;
        }

        /// <summary>
        /// Only the Coroutine overload exists here; Unity also stops a coroutine given its
        /// IEnumerator or its method name.
        /// </summary>
        public void StopCoroutine(Coroutine coroutine)
        {
            if (coroutine != null && coroutine.owner == this)
            {
                EngineLoop.End(coroutine);
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine coroutine in EngineLoop.coroutines.ToArray())
            {
                if (coroutine.owner == this)
                {
                    EngineLoop.End(coroutine);
                }
            }
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum DengDai { NextFrame, Seconds, EndOfFrame }

        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal DengDai dengDai;
        internal int readyFrame;
        internal double readyTime;
        internal bool isFinished;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }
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
        /// <summary>
        /// Only deltaTime is kept here. Unity's Time also has time, timeScale, frameCount and more,
        /// and WaitForSeconds here counts raw deltaTime with no scaling.
        /// </summary>
        public static float deltaTime { get; internal set; }
    }

    /// <summary>
    /// The frame loop that the Unity player runs: the stand-in's player and the tests call it.
    /// </summary>
    public static class EngineLoop
    {
        private static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly Dictionary<string, MethodInfo> xiaoXiCache = new Dictionary<string, MethodInfo>();
        private static int frameCount;
        private static double gameTime;
        private static bool inFrame;
        private static bool inEndOfFrame;

        // Game time is kept in double so that WaitForSeconds(0.3f) after three frames of 0.1 is over.
        private const double TimeEpsilon = 1e-5;

        public static IReadOnlyList<GameObject> Roots
        {
            get { return roots.ToArray(); }
        }

        public static void Frame(float deltaTime)
        {
            frameCount++;
            gameTime += deltaTime;
            Time.deltaTime = deltaTime;
            inFrame = true;
            try
            {
                List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
                foreach (GameObject root in roots.ToArray())
                {
                    CollectActive(root, behaviours);
                }
                foreach (MonoBehaviour behaviour in behaviours)
                {
                    if (!behaviour.started && IsRunning(behaviour))
                    {
                        behaviour.started = true;
                        // A Start written as an IEnumerator is invoked but its result is dropped,
                        // so its body never runs. Unity starts such a Start as a coroutine.
                        Send(behaviour, "Start", null);
                    }
                }
                // Start and Update are the only per-frame messages sent here. Unity also sends
                // FixedUpdate and LateUpdate, which never run in this stub.
                foreach (MonoBehaviour behaviour in behaviours)
                {
                    if (behaviour.started && IsRunning(behaviour))
                    {
                        Send(behaviour, "Update", null);
                    }
                }
                foreach (Coroutine coroutine in coroutines.ToArray())
                {
                    if (coroutine.isFinished || coroutine.readyFrame > frameCount)
                    {
                        continue;
                    }
                    if (coroutine.dengDai == Coroutine.DengDai.NextFrame
                        || (coroutine.dengDai == Coroutine.DengDai.Seconds && gameTime + TimeEpsilon >= coroutine.readyTime))
                    {
                        Step(coroutine);
                    }
                }
                inEndOfFrame = true;
                foreach (Coroutine coroutine in coroutines.ToArray())
                {
                    if (!coroutine.isFinished && coroutine.dengDai == Coroutine.DengDai.EndOfFrame && coroutine.readyFrame <= frameCount)
                    {
                        Step(coroutine);
                    }
                }
            }
            finally
            {
                inEndOfFrame = false;
                inFrame = false;
            }
        }

        public static void ApplicationPause(bool paused)
        {
            foreach (MonoBehaviour behaviour in SceneBehaviours())
            {
                Send(behaviour, "OnApplicationPause", new object[] { paused });
            }
        }

        public static void Reset()
        {
            foreach (Coroutine coroutine in coroutines)
            {
                coroutine.isFinished = true;
            }
            coroutines.Clear();
            roots.Clear();
            frameCount = 0;
            gameTime = 0;
            Time.deltaTime = 0;
            inFrame = false;
            inEndOfFrame = false;
            Application.isQuitting = false;
        }

        internal static void ApplicationQuit()
        {
            foreach (MonoBehaviour behaviour in SceneBehaviours())
            {
                Send(behaviour, "OnApplicationQuit", null);
            }
        }

        internal static void AddRoot(GameObject go)
        {
            roots.Add(go);
        }

        internal static void RemoveRoot(GameObject go)
        {
            roots.Remove(go);
        }

        /// <summary>
        /// Tells the behaviours of go and of its descendants whose activeInHierarchy changed:
        /// Awake (first time) and OnEnable, or coroutines stopped.
        /// </summary>
        internal static void RefreshActive(GameObject go)
        {
            bool isActive = go.activeInHierarchy;
            if (isActive != go.wasActive)
            {
                go.wasActive = isActive;
                foreach (Component component in go.components.ToArray())
                {
                    MonoBehaviour behaviour = component as MonoBehaviour;
                    if (behaviour == null || behaviour.isDestroyed || behaviour.owner != go)
                    {
                        continue;
                    }
                    if (go.wasActive != isActive)
                    {
                        break;
                    }
                    if (isActive)
                    {
                        Wake(behaviour);
                    }
                    else
                    {
                        // Deactivation stops coroutines but never sends OnDisable here; Unity
                        // sends OnDisable to each enabled behaviour.
                        behaviour.StopAllCoroutines();
                        behaviour.enableSent = false;
                    }
                }
            }
            foreach (Transform child in go.rectTransform.children.ToArray())
            {
                if (child.parentTransform == go.rectTransform)
                {
                    RefreshActive(child.gameObject);
                }
            }
        }

        /// <summary>
        /// Awake once, then OnEnable if enabled, for a behaviour whose object is active in the hierarchy.
        /// </summary>
        internal static void Wake(MonoBehaviour behaviour)
        {
            if (!behaviour.awoken)
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake", null);
            }
            if (behaviour.gameObject.wasActive && behaviour.isEnabled && !behaviour.enableSent && !behaviour.isDestroyed)
            {
                behaviour.enableSent = true;
                Send(behaviour, "OnEnable", null);
            }
        }

        internal static void DestroyGameObject(GameObject go)
        {
            if (go.isDestroyed)
            {
                return;
            }
            go.isDestroyed = true;
            RefreshActive(go);
            // Neither OnDisable nor OnDestroy is sent for a destroyed object here; Unity sends
            // both.
            MarkDestroyed(go);
            Transform parent = go.rectTransform.parentTransform;
            if (parent != null)
            {
                parent.children.Remove(go.rectTransform);
                go.rectTransform.parentTransform = null;
            }
            else
            {
                roots.Remove(go);
            }
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.isDestroyed = true;
            foreach (Component component in go.components)
            {
                MonoBehaviour behaviour = component as MonoBehaviour;
                if (behaviour != null)
                {
                    behaviour.isDestroyed = true;
                    behaviour.StopAllCoroutines();
                }
            }
            foreach (Transform child in go.rectTransform.children.ToArray())
            {
                MarkDestroyed(child.gameObject);
            }
        }

        internal static void End(Coroutine coroutine)
        {
            if (!coroutine.isFinished)
            {
                coroutine.isFinished = true;
                coroutines.Remove(coroutine);
            }
        }

        /// <summary>
        /// Runs the coroutine to its next yield and records what it waits for.
        /// </summary>
        internal static void Step(Coroutine coroutine)
        {
            if (coroutine.isFinished)
            {
                return;
            }
            bool hasMore;
            try
            {
                hasMore = coroutine.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                hasMore = false;
            }
            if (coroutine.isFinished)
            {
                return;
            }
            if (!hasMore)
            {
                End(coroutine);
                return;
            }
            object current = coroutine.routine.Current;
            WaitForSeconds waitForSeconds = current as WaitForSeconds;
            if (waitForSeconds != null)
            {
                coroutine.dengDai = Coroutine.DengDai.Seconds;
                coroutine.readyTime = gameTime + waitForSeconds.seconds;
                coroutine.readyFrame = frameCount + 1;
            }
            else if (current is WaitForEndOfFrame)
            {
                coroutine.dengDai = Coroutine.DengDai.EndOfFrame;
                coroutine.readyFrame = inFrame && !inEndOfFrame ? frameCount : frameCount + 1;
            }
            else
            {
                // Any other yielded value, a Coroutine included, resumes on the next frame here.
                // Unity waits for a yielded Coroutine to finish.
                coroutine.dengDai = Coroutine.DengDai.NextFrame;
                coroutine.readyFrame = frameCount + 1;
            }
        }

        private static bool IsRunning(MonoBehaviour behaviour)
        {
            return !behaviour.isDestroyed && behaviour.isEnabled && behaviour.gameObject.wasActive;
        }

        private static void CollectActive(GameObject go, List<MonoBehaviour> behaviours)
        {
            if (!go.wasActive)
            {
                return;
            }
            foreach (Component component in go.components)
            {
                MonoBehaviour behaviour = component as MonoBehaviour;
                if (behaviour != null && behaviour.isEnabled && behaviour.awoken && !behaviour.isDestroyed)
                {
                    behaviours.Add(behaviour);
                }
            }
            foreach (Transform child in go.rectTransform.children)
            {
                CollectActive(child.gameObject, behaviours);
            }
        }

        private static List<MonoBehaviour> SceneBehaviours()
        {
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject root in roots.ToArray())
            {
                CollectActive(root, behaviours);
            }
            return behaviours;
        }

        /// <summary>
        /// Calls a message method found by reflection (any access level, in the class or a base).
        /// As in Unity, an exception is logged and the frame goes on.
        /// </summary>
        private static void Send(MonoBehaviour behaviour, string message, object[] args)
        {
            MethodInfo method = FindMessage(behaviour.GetType(), message, args == null ? 0 : args.Length);
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }

        private static MethodInfo FindMessage(Type type, string message, int argCount)
        {
            string key = type.AssemblyQualifiedName + ":" + message + ":" + argCount;
            MethodInfo found;
            if (xiaoXiCache.TryGetValue(key, out found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (method.Name == message && method.GetParameters().Length == argCount && !method.ContainsGenericParameters)
                    {
                        found = method;
                        break;
                    }
                }
                if (found != null)
                {
                    break;
                }
            }
            xiaoXiCache[key] = found;
            return found;
        }
    }

    /// <summary>
    /// What the stand-ins would have sent to a device or a service, one line each.
    /// </summary>
    public static class StandInLog
    {
        private static readonly List<string> lines = new List<string>();

        public static void Write(string line)
        {
            lock (lines)
            {
                lines.Add(line);
            }
        }

        public static List<string> Drain()
        {
            lock (lines)
            {
                List<string> drained = new List<string>(lines);
                lines.Clear();
                return drained;
            }
        }
    }

    public static class Application
    {
        public static bool isQuitting { get; internal set; }

        public static void Quit()
        {
            if (isQuitting)
            {
                return;
            }
            EngineLoop.ApplicationQuit();
            // Unlike Unity, which shuts the player down, this stub only sends OnApplicationQuit,
            // saves PlayerPrefs and sets isQuitting. The process keeps running until its caller
            // stops.
            PlayerPrefs.Save();
            isQuitting = true;
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Log goes to standard error here, and LogError only adds an "Error: " prefix. Unity
        /// writes both to its console and log file, and also has LogWarning, LogException and
        /// overloads taking a context object, none of which exist here.
        /// </summary>
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
        }
    }
}
