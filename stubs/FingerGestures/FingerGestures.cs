// Stand-in for the FingerGestures library: a recognizer (a component in the boot scene) that reads the engine
// stand-in's pointer (Input) once a frame and raises finger down/up, tap and one-finger drag events with their
// gesture data. A press that moves more than MoveTolerance pixels is a drag; one released sooner than
// TapMaxDuration without having dragged is a tap.
using System;
using UnityEngine;

public enum ContinuousGesturePhase { None, Started, Updated, Ended }

public class FingerEvent
{
    public Vector2 Position { get; internal set; }
}

public class FingerDownEvent : FingerEvent { }

public class FingerUpEvent : FingerEvent
{
    public float TimeHeldDown { get; internal set; }
}

public class Gesture
{
    public Vector2 Position { get; internal set; }
    public Vector2 StartPosition { get; internal set; }
}

public class DiscreteGesture : Gesture { }

public class TapGesture : DiscreteGesture { }

public class ContinuousGesture : Gesture
{
    public ContinuousGesturePhase Phase { get; internal set; }
}

public class DragGesture : ContinuousGesture
{
    public Vector2 DeltaMove { get; internal set; }
    public Vector2 TotalMove => Position - StartPosition;
}

public class PinchGesture : ContinuousGesture
{
    public float Delta { get; internal set; }
}

public class FingerGestures : MonoBehaviour
{
    public static event Action<FingerDownEvent> OnFingerDown;
    public static event Action<FingerUpEvent> OnFingerUp;
    public static event Action<TapGesture> OnTap;
    public static event Action<DragGesture> OnDrag;

    public float MoveTolerance = 5f;
    public float TapMaxDuration = 0.5f;

    bool m_Pressed;
    bool m_Dragging;
    float m_DownTime;
    Vector2 m_Start;
    Vector2 m_Last;
    Vector2 m_LastDelta;

    void Update()
    {
        Vector2 position = Input.mousePosition;
        // Only the left mouse button is read, as one finger, so no second touch, pinch or
        // two-finger gesture ever comes from this stub, unlike FingerGestures, which follows
        // several touches at once.
        bool pressed = Input.GetMouseButton(0);
        if (pressed && !m_Pressed)
        {
            m_Pressed = true;
            m_Dragging = false;
            m_DownTime = Time.unscaledTime;
            m_Start = m_Last = position;
            m_LastDelta = Vector2.zero;
            OnFingerDown?.Invoke(new FingerDownEvent { Position = position });
        }
        else if (pressed)
        {
            Vector2 delta = position - m_Last;
            if (!m_Dragging && (position - m_Start).magnitude > MoveTolerance)
            {
                m_Dragging = true;
                m_LastDelta = position - m_Start;
                Drag(ContinuousGesturePhase.Started, position, m_LastDelta);
            }
            else if (m_Dragging && delta != Vector2.zero)
            {
                m_LastDelta = delta;
                Drag(ContinuousGesturePhase.Updated, position, delta);
            }
            m_Last = position;
        }
        else if (m_Pressed)
        {
            m_Pressed = false;
            float held = Time.unscaledTime - m_DownTime;
            OnFingerUp?.Invoke(new FingerUpEvent { Position = position, TimeHeldDown = held });
            if (m_Dragging) Drag(ContinuousGesturePhase.Ended, position, m_LastDelta);
            else if (held <= TapMaxDuration) OnTap?.Invoke(new TapGesture { Position = position, StartPosition = m_Start });
        }
    }

    void Drag(ContinuousGesturePhase phase, Vector2 position, Vector2 delta) =>
        OnDrag?.Invoke(new DragGesture { Phase = phase, Position = position, StartPosition = m_Start, DeltaMove = delta });
}
