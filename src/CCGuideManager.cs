using UnityEngine;
using ZenmeNia;

/// <summary>
/// A guide hand (Resources "guide/hand") that shows the player where to tap or drag.
/// </summary>
public class CCGuideManager : MonoBehaviour
{
	private GameObject m_Hand;

	/// <summary>
	/// The hand showing a drag from one place to another.
	/// </summary>
	public class DragGuide
	{
		private readonly CCGuideManager m_Manager;

		public DragGuide(CCGuideManager manager)
		{
			m_Manager = manager;
		}

		public void Play(Vector3 from, Vector3 to)
		{
			m_Manager.ShowFinger(from, to, true);
		}

		public void Stop()
		{
			m_Manager.HideHandClick();
		}
	}

	public DragGuide Drag
	{
		get { return new DragGuide(this); }
	}

	public static CCGuideManager Create(Transform parent)
	{
		GameObject go = new GameObject("CCGuideManager");
		go.transform.SetParent(parent, false);
		return go.AddComponent<CCGuideManager>();
	}

	private GameObject Hand
	{
		get
		{
			if (m_Hand == null)
				m_Hand = TallenorLoad.InstantiateOrCreate("guide/hand", transform, TallenorLoad.TransStayOption.Non);
			return m_Hand;
		}
	}

	/// <summary>
	/// The hand taps at a world position, again and again.
	/// </summary>
	public void ShowHandClick(Vector3 position)
	{
		Hand.SetActive(true);
		Hand.transform.position = position;
		LeanTween.cancel(Hand);
		Hand.transform.localScale = Vector3.one;
		LeanTween.scale(Hand, Vector3.one * 0.8f, 0.4f).setLoopPingPong();
	}

	/// <summary>
	/// The hand moves from one world position to another, again and again (once when loop is
	/// false).
	/// </summary>
	public void ShowFinger(Vector3 from, Vector3 to, bool loop)
	{
		Hand.SetActive(true);
		LeanTween.cancel(Hand);
		Hand.transform.position = from;
		LTDescr move = LeanTween.move(Hand, to, 1f).setEase(LeanTweenType.easeInOutSine);
		if (loop)
			move.setRepeat(-1);
	}

	public void HideHandClick()
	{
		if (m_Hand == null)
			return;
		LeanTween.cancel(m_Hand);
		m_Hand.SetActive(false);
	}

	public void Stop()
	{
		HideHandClick();
	}
}
