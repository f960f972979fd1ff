// Part of the Unity engine stand-in, not an engine class: the frame loop and the life cycle of the scripts.
// Each Step is one frame of Time.FrameStep: a pending scene load, Start for new scripts, the rigidbodies, Update, the coroutines
// whose wait is over, LateUpdate, the end-of-frame coroutines, then the objects destroyed during the frame.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> s_All = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<(Object obj, float at)> s_Destroy = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> s_Messages = new Dictionary<(Type, string), MethodInfo>();
        static List<GameObject> s_Built = new List<GameObject>();
        static int s_BuildDepth;
        static int s_AssetDepth;

        /// <summary>Runs one frame.</summary>
        public static void Step()
        {
            Time.Advance();
            SceneManager.LoadPending();
            StartPending();
            Physics.Simulate(Time.deltaTime);
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                if (mb.m_Live && mb.m_Started) Send(mb, "Update");
            Coroutine.ResumeWaiting();
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                if (mb.m_Live && mb.m_Started) Send(mb, "LateUpdate");
            Coroutine.ResumeEndOfFrame();
            foreach ((Object obj, float at) in s_Destroy.ToArray())
            {
                if (at > Time.time) continue;
                s_Destroy.Remove((obj, at));
                if (obj) DestroyNow(obj);
            }
        }

        /// <summary>Start for the scripts that have not run it yet: the engine runs it before their first frame, and so
        /// before any input reaches them.</summary>
        public static void StartPending()
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                if (mb.m_Live && !mb.m_Started) { mb.m_Started = true; Send(mb, "Start"); }
        }

        /// <summary>Runs frames for that many seconds of game time.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / Time.FrameStep);
            for (int i = 0; i < frames; i++) Step();
        }

        /// <summary>Destroys every object and sets time back to zero, as at the program's start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in s_All.ToArray())
                if (go && go.transform.parent == null) DestroyNow(go);
            s_All.Clear();
            s_Behaviours.Clear();
            s_Destroy.Clear();
            s_Built.Clear();
            s_BuildDepth = s_AssetDepth = 0;
            Coroutine.s_Waiting.Clear();
            Coroutine.s_EndOfFrame.Clear();
            Time.Reset();
            SceneManager.Reset();
            Resources.Reset();
            Random.Reset();
            Input.Reset();
            Debug.errorCount = 0;
        }

        internal static IEnumerable<GameObject> LiveObjects() => s_All.ToArray();

        /// <summary>Runs build with Awake and OnEnable held back, then wakes what it made: the fields that a
        /// scene or a prefab sets are in place before its scripts run.</summary>
        public static void Build(Action build)
        {
            s_BuildDepth++;
            try { build(); }
            finally { s_BuildDepth--; }
            if (s_BuildDepth > 0) return;
            List<GameObject> built = s_Built;
            s_Built = new List<GameObject>();
            foreach (GameObject go in built) RefreshOwn(go);
        }

        /// <summary>Builds a prefab: an object that is never woken or updated, only copied by Instantiate.</summary>
        public static GameObject BuildAsset(Func<GameObject> build)
        {
            s_AssetDepth++;
            try { return build(); }
            finally { s_AssetDepth--; }
        }

        internal static void Register(GameObject go)
        {
            if (s_AssetDepth > 0) { go.m_IsAsset = true; return; }
            s_All.Add(go);
            if (s_BuildDepth > 0) s_Built.Add(go);
        }

        internal static void Added(Component c)
        {
            if (c is MonoBehaviour mb && s_BuildDepth == 0) Refresh(mb);
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            if (s_BuildDepth == 0 && was != go.activeInHierarchy) Awaken(go);
        }

        /// <summary>Brings the scripts of a subtree in line with its active flags.</summary>
        internal static void Awaken(GameObject go)
        {
            if (go == null) return;
            RefreshOwn(go);
            foreach (Transform child in go.transform) Awaken(child.gameObject);
        }

        static void RefreshOwn(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb) Refresh(mb);
        }

        /// <summary>Awake once the object is active; OnEnable and OnDisable as it becomes live or stops being so.</summary>
        internal static void Refresh(MonoBehaviour mb)
        {
            GameObject go = mb.m_GameObject;
            bool active = !mb.m_Destroyed && !go.m_IsAsset && go.activeInHierarchy;
            if (active && !mb.m_Awoken)
            {
                mb.m_Awoken = true;
                s_Behaviours.Add(mb);
                Send(mb, "Awake");
            }
            if (active && mb.m_Enabled && !mb.m_Live && !mb.m_Destroyed)
            {
                mb.m_Live = true;
                Send(mb, "OnEnable");
            }
            else if ((!active || !mb.m_Enabled) && mb.m_Live)
            {
                mb.m_Live = false;
                Send(mb, "OnDisable");
            }
            if (!active) mb.StopAllCoroutines();
        }

        internal static void ScheduleDestroy(Object obj, float t) => s_Destroy.Add((obj, Time.time + t));

        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject go)
            {
                List<MonoBehaviour> scripts = new List<MonoBehaviour>(go.GetComponentsInChildren<MonoBehaviour>(true));
                foreach (GameObject g in Subtree(go)) g.m_Destroyed = true;
                foreach (MonoBehaviour mb in scripts) Refresh(mb);
                foreach (MonoBehaviour mb in scripts) Destroyed(mb);
                foreach (GameObject g in Subtree(go))
                {
                    foreach (Component c in g.m_Components) c.m_Destroyed = true;
                    s_All.Remove(g);
                }
                go.transform.DetachFromParent();
            }
            else if (obj is Transform)
                Debug.LogError("Destroying the transform component is not permitted.");
            else if (obj is Component c)
            {
                c.m_Destroyed = true;
                if (c is MonoBehaviour mb) { Refresh(mb); Destroyed(mb); }
                c.m_GameObject.m_Components.Remove(c);
            }
            else obj.m_Destroyed = true;
        }

        static void Destroyed(MonoBehaviour mb)
        {
            mb.m_Destroyed = true;
            s_Behaviours.Remove(mb);
            if (mb.m_Awoken) Send(mb, "OnDestroy");
        }

        static List<GameObject> Subtree(GameObject go)
        {
            List<GameObject> list = new List<GameObject> { go };
            for (int i = 0; i < list.Count; i++)
                foreach (Transform child in list[i].transform) list.Add(child.gameObject);
            return list;
        }

        /// <summary>Calls a script's message method (Awake, Start, Update ...), logging what it throws, as the engine does.</summary>
        internal static void Send(MonoBehaviour mb, string message)
        {
            Type type = mb.GetType();
            if (!s_Messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                s_Messages[(type, message)] = method;
            }
            if (method == null) return;
            try { method.Invoke(mb, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }
    }
}
