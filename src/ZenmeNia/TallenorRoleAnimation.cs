using System;
using System.Collections;
using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// Plays a role's animations on its Animator. Each animation lasts its clip's length; a
	/// looping one lasts until the next. When one ends, m_OnFinishAnimation is raised and, while
	/// auto-switch is on, the scene's animation data gives the next.
	/// </summary>
	public class TallenorRoleAnimation : MonoBehaviour
	{
		public Action<CCAnimationData> m_OnPlayAnimation;
		public Action<CCAnimationData> m_OnFinishAnimation;

		private bool m_AutoSwitch;
		private bool m_CrossEnable;
		private Coroutine m_Playing;

		public Animator animator
		{
			get { return GetComponent<Animator>(); }
		}

		public ISceneAnimationData SceneAnimData { get; private set; }
		public CCAnimationData CurrAnimData { get; private set; }

		public void SetAnimatorController(string controllerName)
		{
			animator.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("animator/" + controllerName);
		}

		public void SetAnimationData(ISceneAnimationData data)
		{
			SceneAnimData = data;
		}

		public void SetAutoSwithEnable(bool enable)
		{
			m_AutoSwitch = enable;
		}

		/// <summary>
		/// Whether a new animation blends in from the current one.
		/// </summary>
		public void SetCrossEnable(bool enable)
		{
			m_CrossEnable = enable;
		}

		/// <summary>
		/// Plays the next animation of the scene's animation data.
		/// </summary>
		public void SwitchAnimation()
		{
			if (SceneAnimData == null)
				return;
			CCAnimationData next = SceneAnimData.GetNextAnimData();
			if (next != null)
				Play(next);
		}

		public void Play(string animName)
		{
			Play(new CCAnimationData(animName, string.Empty, WrapMode.Once));
		}

		public void Play(CCAnimationData data)
		{
			if (m_Playing != null)
				StopCoroutine(m_Playing);
			m_Playing = gameObject.activeInHierarchy ? StartCoroutine(StartPlay(data)) : null;
		}

		/// <summary>
		/// Plays the animation and yields until it ends.
		/// </summary>
		public IEnumerator StartPlay(CCAnimationData data)
		{
			CurrAnimData = data;
			if (m_CrossEnable)
				animator.CrossFade(data.AnimName, 0.2f, 0, data.normalizedTime);
			else
				animator.Play(data.AnimName, 0, data.normalizedTime);
			if (!string.IsNullOrEmpty(data.SoundName))
				TallenorLoad.GetOrAddComponent<AudioSource>(gameObject).PlayOneShot(Resources.Load<AudioClip>(data.SoundName));
			if (m_OnPlayAnimation != null)
				m_OnPlayAnimation(data);
			if (data.mWrapMode == WrapMode.Loop)
				yield break;
			yield return new WaitForSeconds(GetAnimatinClipLength(data) * (1f - data.normalizedTime));
			if (CurrAnimData != data)
				yield break;
			if (m_OnFinishAnimation != null)
				m_OnFinishAnimation(data);
			if (m_AutoSwitch)
				SwitchAnimation();
		}

		/// <summary>
		/// The length of the animation's clip in the role's animator.
		/// </summary>
		public float GetAnimatinClipLength(CCAnimationData data)
		{
			return Resources.Load<AnimationClip>("animation/" + data.AnimName).length;
		}
	}
}
