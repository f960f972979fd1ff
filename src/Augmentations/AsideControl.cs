using System;
using Game;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using ZenmeNia;

namespace Augmentations
{
	/// <summary>
	/// An aside shown over the UI (Resources "aside/" + its type): its character talks through
	/// the AsideAnimationData sequence. With a mask, the rest of the UI waits behind it and a tap
	/// anywhere hides it; unless auto-hide is turned off, it hides by itself after AutoHideTime
	/// seconds. onFinish runs when it hides. It lives on the popup root, which is kept across scenes, so it
	/// hides when the scene it was shown in has ended.
	/// </summary>
	public class AsideControl : MonoBehaviour
	{
		private const float AutoHideTime = 3f;
		private static int s_ShowingCount;

		public Action onFinish;
		private bool m_AutoHide = true;
		private bool m_Hidden;
		private float m_ShownTime;
		private string m_SceneName;

		public static bool isShowing
		{
			get { return s_ShowingCount > 0; }
		}

		public AsideType Type { get; private set; }

		public static AsideControl Create(AsideType type, bool masked = true)
		{
			AsideControl aside = TallenorLoad.InstantiateOrCreate<AsideControl>("aside/" + type, TallenorMainController.Instance.popManager.Root, TallenorLoad.TransStayOption.Non);
			aside.Init(type, masked);
			return aside;
		}

		public static void Show(AsideType type, bool masked)
		{
			Create(type, masked);
		}

		protected void Init(AsideType type, bool masked)
		{
			Type = type;
			s_ShowingCount++;
			m_ShownTime = Time.unscaledTime;
			m_SceneName = SceneManager.GetActiveScene().name;
			if (masked)
			{
				TallenorUINormalButton mask = TallenorLoad.InstantiateOrCreate<TallenorUINormalButton>(string.Empty, transform);
				mask.name = "aside_mask";
				mask.transform.SetAsFirstSibling();
				mask.ButtonKey = "aside_mask";
				// A clear graphic over the whole aside takes the pointer, so the UI behind waits for the tap.
				Image shade = mask.gameObject.AddComponent<Image>();
				shade.color = Color.clear;
				shade.rectTransform.anchorMin = Vector2.zero;
				shade.rectTransform.anchorMax = Vector2.one;
				shade.rectTransform.sizeDelta = Vector2.zero;
			}
			TallenorRoot.GetInstance<TallenorUIButtonClickSignal>().AddListener(OnButtonClick);
			TallenorRoleAnimation character = GetComponentInChildren<TallenorRoleAnimation>(true);
			if (character != null)
			{
				character.SetAnimationData(new AsideAnimationData());
				character.SetAutoSwithEnable(true);
				character.SwitchAnimation();
			}
		}

		public void SetAutoHideEnable(bool enable)
		{
			m_AutoHide = enable;
		}

		private void OnButtonClick(TallenorUINormalButton button)
		{
			if (button.transform.IsChildOf(transform))
				HideAside();
		}

		private void Update()
		{
			if ((m_AutoHide && Time.unscaledTime - m_ShownTime >= AutoHideTime) || SceneManager.GetActiveScene().name != m_SceneName)
				HideAside();
		}

		public void HideAside()
		{
			if (m_Hidden)
				return;
			m_Hidden = true;
			s_ShowingCount--;
			TallenorRoot.GetInstance<TallenorUIButtonClickSignal>().RemoveListener(OnButtonClick);
			Destroy(gameObject);
			if (onFinish != null)
				onFinish();
		}

		private void OnDestroy()
		{
			HideAside();
		}
	}
}
