using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// Turns the gestures the recognizer sees into the gesture signals, while touch is on or
	/// ForceEnable is set.
	/// </summary>
	public class TallenorFingerControl : MonoBehaviour
	{
		/// <summary>
		/// Lets gestures through even while touch is off.
		/// </summary>
		public bool ForceEnable { get; set; }

		private bool IsEnabled
		{
			get { return ForceEnable || TallenorMainController.Instance.TouchEnable; }
		}

		private void OnEnable()
		{
			FingerGestures.OnFingerDown += OnFingerDown;
			FingerGestures.OnFingerUp += OnFingerUp;
			FingerGestures.OnTap += OnTap;
			FingerGestures.OnDrag += OnDrag;
		}

		private void OnDisable()
		{
			FingerGestures.OnFingerDown -= OnFingerDown;
			FingerGestures.OnFingerUp -= OnFingerUp;
			FingerGestures.OnTap -= OnTap;
			FingerGestures.OnDrag -= OnDrag;
		}

		private void OnFingerDown(FingerDownEvent e)
		{
			if (IsEnabled)
				TallenorRoot.GetInstance<DownEventSignal>().Dispatch(e);
		}

		private void OnFingerUp(FingerUpEvent e)
		{
			if (IsEnabled)
				TallenorRoot.GetInstance<UpEventSignal>().Dispatch(e);
		}

		private void OnTap(TapGesture gesture)
		{
			if (IsEnabled)
				TallenorRoot.GetInstance<TapGestureSignal>().Dispatch(gesture);
		}

		/// <summary>
		/// A drag that began is always ended, so its listeners are not left mid-drag.
		/// </summary>
		private void OnDrag(DragGesture gesture)
		{
			if (IsEnabled || gesture.Phase == ContinuousGesturePhase.Ended)
				TallenorRoot.GetInstance<DragGestureSignal>().Dispatch(gesture);
		}
	}
}
