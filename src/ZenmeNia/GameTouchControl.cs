using System;
using System.Collections.Generic;
using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// Hands the gestures of the types enabled on it to their handlers. When a gesture of a higher
	/// priority has happened during a touch, those of the lower ones are not handed on for the
	/// rest of that touch.
	/// </summary>
	public class GameTouchControl : MonoBehaviour
	{
		private readonly Dictionary<TallenorGestureType, Delegate> m_Handlers = new Dictionary<TallenorGestureType, Delegate>();
		private readonly List<KeyValuePair<TallenorGestureType, TallenorGestureType>> m_Priorities = new List<KeyValuePair<TallenorGestureType, TallenorGestureType>>();
		private readonly HashSet<TallenorGestureType> m_SeenThisTouch = new HashSet<TallenorGestureType>();

		public void EnabledGesture<T>(TallenorGestureType type, Action<T> handler)
		{
			m_Handlers[type] = handler;
		}

		public void AddGesturePrioritySettings(TallenorGestureType high, TallenorGestureType low)
		{
			m_Priorities.Add(new KeyValuePair<TallenorGestureType, TallenorGestureType>(high, low));
		}

		private void OnEnable()
		{
			TallenorRoot.GetInstance<DownEventSignal>().AddListener(OnFingerDown);
			TallenorRoot.GetInstance<TapGestureSignal>().AddListener(OnTap);
			TallenorRoot.GetInstance<DragGestureSignal>().AddListener(OnDrag);
		}

		private void OnDisable()
		{
			TallenorRoot.GetInstance<DownEventSignal>().RemoveListener(OnFingerDown);
			TallenorRoot.GetInstance<TapGestureSignal>().RemoveListener(OnTap);
			TallenorRoot.GetInstance<DragGestureSignal>().RemoveListener(OnDrag);
		}

		private void OnFingerDown(FingerDownEvent e)
		{
			m_SeenThisTouch.Clear();
		}

		private void OnTap(TapGesture gesture)
		{
			Hand(TallenorGestureType.Tap, gesture);
		}

		private void OnDrag(DragGesture gesture)
		{
			Hand(TallenorGestureType.Drag, gesture);
		}

		private void Hand<T>(TallenorGestureType type, T gesture)
		{
			m_SeenThisTouch.Add(type);
			foreach (KeyValuePair<TallenorGestureType, TallenorGestureType> priority in m_Priorities)
			{
				if (priority.Value == type && m_SeenThisTouch.Contains(priority.Key))
					return;
			}
			Delegate handler;
			if (m_Handlers.TryGetValue(type, out handler))
				((Action<T>)handler)(gesture);
		}
	}
}
