using ZenmeNia;

namespace Game
{
	/// <summary>
	/// The dress-up venue's touch on the scene: a drag turns the role (half a degree a pixel) while
	/// gestures are on; the drag guide shows while it is on and gestures are too.
	/// </summary>
	public class GameDressupCameraController : TabTale.GameView
	{
		[UnityEngine.SerializeField]
		private UnityEngine.GameObject m_DressGuide;

		private bool m_GestureEnable = true;
		private bool m_DressGuideEnable = true;

		[Inject]
		public DragGestureSignal dragGestureSignal { get; set; }

		[Inject]
		public TallenorRoleControl roleControl { get; set; }

		public bool SetGestureEnable
		{
			set { m_GestureEnable = value; UpdateGuide(); }
		}

		public bool SetDressGuideEnable
		{
			set { m_DressGuideEnable = value; UpdateGuide(); }
		}

		protected override void AddListeners()
		{
			base.AddListeners();
			dragGestureSignal.AddListener(OnDrag);
		}

		protected override void RemoveListeners()
		{
			dragGestureSignal.RemoveListener(OnDrag);
			base.RemoveListeners();
		}

		private void UpdateGuide()
		{
			m_DressGuide.SetActive(m_GestureEnable && m_DressGuideEnable);
		}

		private void OnDrag(DragGesture gesture)
		{
			if (m_GestureEnable && gesture.Phase == ContinuousGesturePhase.Updated && !TallenorMainController.Instance.IsUITouched)
				roleControl.CurRole.transform.Rotate(0, -gesture.DeltaMove.x * 0.5f, 0);
		}
	}
}
