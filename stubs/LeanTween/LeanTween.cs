// Stand-in for the LeanTween library: tweens that really move values over the frames of the engine stand-in,
// with the named eases, loops (ping-pong, repeat), ignore-timescale, pause/resume, cancel and onComplete.
// A runner object (kept across scenes) advances every tween in its Update; a tween whose object is gone is dropped.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only some of LeanTween's ease types are here; the library also has others, such as bounce and
/// exponential eases, which this stub cannot be asked for.
/// </summary>
public enum LeanTweenType
{
    notUsed, linear, easeOutQuad, easeInQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic,
    easeInQuart, easeOutQuart, easeInOutQuart, easeInSine, easeOutSine, easeInOutSine, easeInBack, easeOutBack,
    easeInOutBack, easeOutElastic,
}

public class LTDescr
{
    internal enum Kind { Move, MoveLocal, MoveLocalX, MoveLocalY, MovePath, Scale, Rotate, RotateLocal, RotateY, Value, Alpha, Color }

    static int s_NextId;

    internal readonly Kind m_Kind;
    internal readonly GameObject m_Target;
    internal Vector3 m_From;
    internal Vector3 m_To;
    internal Vector3[] m_Path;
    internal Color m_FromColor;
    internal Color m_ToColor;
    internal readonly float m_Time;
    internal float m_Passed;
    internal bool m_Started;
    internal bool m_FromSet;
    internal bool m_Paused;
    internal bool m_Reverse;
    internal int m_Loops;
    internal bool m_PingPong;
    internal bool m_IgnoreTimeScale;
    internal bool m_DestroyOnComplete;
    internal bool m_OrientToPath;
    internal LeanTweenType m_Ease = LeanTweenType.linear;
    internal Action<float> m_OnUpdate;
    internal Action<object> m_OnCompleteObject;
    internal object m_OnCompleteParam;

    public Action onComplete;
    public int uniqueId { get; } = ++s_NextId;

    internal LTDescr(Kind kind, GameObject target, float time)
    {
        m_Kind = kind;
        m_Target = target;
        m_Time = Math.Max(time, 0f);
    }

    public LTDescr setEase(LeanTweenType ease) { m_Ease = ease; return this; }
    public LTDescr setOnComplete(Action callback) { onComplete = callback; return this; }
    public LTDescr setOnComplete(Action<object> callback, object param = null)
    {
        m_OnCompleteObject = callback;
        if (param != null) m_OnCompleteParam = param;
        return this;
    }
    public LTDescr setOnCompleteParam(object param) { m_OnCompleteParam = param; return this; }
    public LTDescr setOnUpdate(Action<float> callback) { m_OnUpdate = callback; return this; }
    public LTDescr setIgnoreTimeScale(bool ignore) { m_IgnoreTimeScale = ignore; return this; }
    public LTDescr setDestroyOnComplete(bool destroy) { m_DestroyOnComplete = destroy; return this; }
    public LTDescr setOrientToPath(bool orient) { m_OrientToPath = orient; return this; }
    /// <summary>Runs there and back; forever, unless a count was set before.</summary>
    public LTDescr setLoopPingPong() { m_PingPong = true; if (m_Loops == 0) m_Loops = -1; return this; }
    /// <summary>How many times the tween runs (each leg of a ping-pong counts once); -1 runs forever.</summary>
    public LTDescr setLoopCount(int count) { m_Loops = count; return this; }
    public LTDescr setRepeat(int count) { m_Loops = count; return this; }

    /// <summary>Runs one frame of the tween; false when it has ended.</summary>
    internal bool Step(float dt)
    {
        if (m_Target == null) return false;
        if (!m_Started) { m_Started = true; Begin(); }
        m_Passed += dt;
        float t = m_Time > 0f ? Mathf.Clamp01(m_Passed / m_Time) : 1f;
        Apply(Ease(m_Ease, m_Reverse ? 1f - t : t));
        if (t < 1f) return true;
        if (m_Loops < 0 || m_Loops > 1)
        {
            if (m_Loops > 1) m_Loops--;
            m_Passed = 0f;
            if (m_PingPong) m_Reverse = !m_Reverse;
            return true;
        }
        return false;
    }

    internal void Complete()
    {
        onComplete?.Invoke();
        m_OnCompleteObject?.Invoke(m_OnCompleteParam);
        if (m_DestroyOnComplete && m_Target != null) UnityEngine.Object.Destroy(m_Target);
    }

    void Begin()
    {
        if (m_FromSet) return;
        Transform t = m_Target.transform;
        switch (m_Kind)
        {
            case Kind.Move: m_From = t.position; break;
            case Kind.MoveLocal: m_From = t.localPosition; break;
            case Kind.MoveLocalX: m_From = new Vector3(t.localPosition.x, 0f, 0f); break;
            case Kind.MoveLocalY: m_From = new Vector3(t.localPosition.y, 0f, 0f); break;
            case Kind.Scale: m_From = t.localScale; break;
            case Kind.Rotate: m_From = t.eulerAngles; break;
            case Kind.RotateLocal: m_From = t.localEulerAngles; break;
            case Kind.RotateY: m_From = new Vector3(t.eulerAngles.y, 0f, 0f); break;
            case Kind.Alpha: m_From = new Vector3(LeanTween.GetColor(m_Target).a, 0f, 0f); break;
            case Kind.Color: m_FromColor = LeanTween.GetColor(m_Target); break;
        }
    }

    void Apply(float e)
    {
        Transform t = m_Target.transform;
        Vector3 v = Vector3.LerpUnclamped(m_From, m_To, e);
        switch (m_Kind)
        {
            case Kind.Move: t.position = v; break;
            case Kind.MoveLocal: t.localPosition = v; break;
            case Kind.MoveLocalX: t.localPosition = new Vector3(v.x, t.localPosition.y, t.localPosition.z); break;
            case Kind.MoveLocalY: t.localPosition = new Vector3(t.localPosition.x, v.x, t.localPosition.z); break;
            case Kind.Scale: t.localScale = v; break;
            case Kind.Rotate: t.eulerAngles = v; break;
            case Kind.RotateLocal: t.localEulerAngles = v; break;
            case Kind.RotateY: t.eulerAngles = new Vector3(t.eulerAngles.x, v.x, t.eulerAngles.z); break;
            case Kind.Value: m_OnUpdate?.Invoke(v.x); break;
            case Kind.MovePath:
                Vector3 p = Bezier(e);
                if (m_OrientToPath) t.LookAt(p);
                t.position = p;
                break;
            case Kind.Alpha:
                Color c = LeanTween.GetColor(m_Target);
                c.a = v.x;
                LeanTween.SetColor(m_Target, c);
                break;
            case Kind.Color:
                LeanTween.SetColor(m_Target, new Color(
                    Mathf.LerpUnclamped(m_FromColor.r, m_ToColor.r, e), Mathf.LerpUnclamped(m_FromColor.g, m_ToColor.g, e),
                    Mathf.LerpUnclamped(m_FromColor.b, m_ToColor.b, e), Mathf.LerpUnclamped(m_FromColor.a, m_ToColor.a, e)));
                break;
        }
        if (m_Kind != Kind.Value) m_OnUpdate?.Invoke(e);
    }

    /// <summary>The path is read four points at a time: start, two control points, end.</summary>
    Vector3 Bezier(float e)
    {
        int segments = Math.Max(1, (m_Path.Length - 1) / 3);
        float s = Mathf.Clamp(e * segments, 0f, segments);
        int i = Math.Min((int)s, segments - 1);
        float u = s - i;
        Vector3 a = m_Path[i * 3], b = m_Path[i * 3 + 1], c = m_Path[i * 3 + 2], d = m_Path[i * 3 + 3];
        float w = 1f - u;
        return a * (w * w * w) + b * (3f * w * w * u) + c * (3f * w * u * u) + d * (u * u * u);
    }

    internal static float Ease(LeanTweenType ease, float t)
    {
        const float back = 1.70158f;
        switch (ease)
        {
            case LeanTweenType.easeInQuad: return t * t;
            case LeanTweenType.easeOutQuad: return 1f - (1f - t) * (1f - t);
            case LeanTweenType.easeInOutQuad: return t < 0.5f ? 2f * t * t : 1f - Mathf.Pow(-2f * t + 2f, 2f) / 2f;
            case LeanTweenType.easeInCubic: return t * t * t;
            case LeanTweenType.easeOutCubic: return 1f - Mathf.Pow(1f - t, 3f);
            case LeanTweenType.easeInOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - Mathf.Pow(-2f * t + 2f, 3f) / 2f;
            case LeanTweenType.easeInQuart: return t * t * t * t;
            case LeanTweenType.easeOutQuart: return 1f - Mathf.Pow(1f - t, 4f);
            case LeanTweenType.easeInOutQuart: return t < 0.5f ? 8f * t * t * t * t : 1f - Mathf.Pow(-2f * t + 2f, 4f) / 2f;
            case LeanTweenType.easeInSine: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
            case LeanTweenType.easeOutSine: return Mathf.Sin(t * Mathf.PI / 2f);
            case LeanTweenType.easeInOutSine: return -(Mathf.Cos(Mathf.PI * t) - 1f) / 2f;
            case LeanTweenType.easeInBack: return (back + 1f) * t * t * t - back * t * t;
            case LeanTweenType.easeOutBack: return 1f + (back + 1f) * Mathf.Pow(t - 1f, 3f) + back * Mathf.Pow(t - 1f, 2f);
            case LeanTweenType.easeInOutBack:
                const float b2 = back * 1.525f;
                return t < 0.5f
                    ? Mathf.Pow(2f * t, 2f) * ((b2 + 1f) * 2f * t - b2) / 2f
                    : (Mathf.Pow(2f * t - 2f, 2f) * ((b2 + 1f) * (t * 2f - 2f) + b2) + 2f) / 2f;
            case LeanTweenType.easeOutElastic:
                return t <= 0f ? 0f : t >= 1f ? 1f : Mathf.Pow(2f, -10f * t) * Mathf.Sin((t * 10f - 0.75f) * (2f * Mathf.PI / 3f)) + 1f;
            default: return t;
        }
    }
}

public static class LeanTween
{
    /// <summary>
    /// This list has no size limit, whereas LeanTween keeps a fixed number of tween slots (400
    /// unless another count is given when it is initialized).
    /// </summary>
    static readonly List<LTDescr> s_Tweens = new List<LTDescr>();
    static Runner s_Runner;

    /// <summary>Advances the tweens once a frame.</summary>
    sealed class Runner : MonoBehaviour
    {
        void Update()
        {
            foreach (LTDescr d in s_Tweens.ToArray())
            {
                if (!s_Tweens.Contains(d) || d.m_Paused) continue;
                if (d.Step(d.m_IgnoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime)) continue;
                s_Tweens.Remove(d);
                if (d.m_Target != null) d.Complete();
            }
        }
    }

    static LTDescr Add(LTDescr d)
    {
        if (s_Runner == null)
        {
            s_Tweens.Clear();
            GameObject go = new GameObject("~LeanTween");
            UnityEngine.Object.DontDestroyOnLoad(go);
            s_Runner = go.AddComponent<Runner>();
        }
        s_Tweens.Add(d);
        return d;
    }

    static LTDescr To(LTDescr.Kind kind, GameObject go, Vector3 to, float time) => Add(new LTDescr(kind, go, time) { m_To = to });

    public static LTDescr move(GameObject go, Vector3 to, float time) => To(LTDescr.Kind.Move, go, to, time);
    /// <summary>
    /// This stub tweens the RectTransform's localPosition, while LeanTween tweens its anchored
    /// position, so the two can end in different places when the anchors or pivot are not centred.
    /// </summary>
    public static LTDescr move(RectTransform rt, Vector3 to, float time) => To(LTDescr.Kind.MoveLocal, rt.gameObject, to, time);
    public static LTDescr move(GameObject go, Vector3[] path, float time) => Add(new LTDescr(LTDescr.Kind.MovePath, go, time) { m_Path = path });
    public static LTDescr moveLocal(GameObject go, Vector3 to, float time) => To(LTDescr.Kind.MoveLocal, go, to, time);
    public static LTDescr moveLocalX(GameObject go, float to, float time) => To(LTDescr.Kind.MoveLocalX, go, new Vector3(to, 0f, 0f), time);
    public static LTDescr moveLocalY(GameObject go, float to, float time) => To(LTDescr.Kind.MoveLocalY, go, new Vector3(to, 0f, 0f), time);
    public static LTDescr scale(GameObject go, Vector3 to, float time) => To(LTDescr.Kind.Scale, go, to, time);
    public static LTDescr rotate(GameObject go, Vector3 to, float time) => To(LTDescr.Kind.Rotate, go, to, time);
    public static LTDescr rotateLocal(GameObject go, Vector3 to, float time) => To(LTDescr.Kind.RotateLocal, go, to, time);
    public static LTDescr rotateY(GameObject go, float to, float time) => To(LTDescr.Kind.RotateY, go, new Vector3(to, 0f, 0f), time);
    public static LTDescr alpha(RectTransform rt, float to, float time) => To(LTDescr.Kind.Alpha, rt.gameObject, new Vector3(to, 0f, 0f), time);
    public static LTDescr color(RectTransform rt, Color to, float time) => color(rt.gameObject, to, time);
    public static LTDescr color(GameObject go, Color to, float time) => Add(new LTDescr(LTDescr.Kind.Color, go, time) { m_ToColor = to });

    public static LTDescr value(GameObject go, float from, float to, float time) =>
        Add(new LTDescr(LTDescr.Kind.Value, go, time) { m_From = new Vector3(from, 0f, 0f), m_To = new Vector3(to, 0f, 0f), m_FromSet = true });

    public static LTDescr value(GameObject go, Action<float> onUpdate, float from, float to, float time) =>
        value(go, from, to, time).setOnUpdate(onUpdate);

    public static void cancel(GameObject go) => s_Tweens.RemoveAll(d => d.m_Target == go);
    public static bool isTweening(GameObject go) => s_Tweens.Exists(d => d.m_Target == go && !d.m_Paused);
    public static void pause(int uniqueId) => s_Tweens.ForEach(d => { if (d.uniqueId == uniqueId) d.m_Paused = true; });
    public static void resume(int uniqueId) => s_Tweens.ForEach(d => { if (d.uniqueId == uniqueId) d.m_Paused = false; });

    /// <summary>The colour that alpha and color tween: a UI graphic's, else a canvas group's alpha, else the
    /// renderer material's.</summary>
    internal static Color GetColor(GameObject go)
    {
        if (go.GetComponent<UnityEngine.UI.Graphic>() is UnityEngine.UI.Graphic g) return g.color;
        if (go.GetComponent<CanvasGroup>() is CanvasGroup cg) return new Color(1f, 1f, 1f, cg.alpha);
        if (go.GetComponent<Renderer>() is Renderer r) return r.material.color;
        return Color.white;
    }

    internal static void SetColor(GameObject go, Color c)
    {
        if (go.GetComponent<UnityEngine.UI.Graphic>() is UnityEngine.UI.Graphic g) g.color = c;
        else if (go.GetComponent<CanvasGroup>() is CanvasGroup cg) cg.alpha = c.a;
        else if (go.GetComponent<Renderer>() is Renderer r) r.material.color = c;
    }
}
