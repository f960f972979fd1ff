using System.Collections;
using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// A transition shown over a change of scene or view: it covers the screen (TransitionInAsync)
	/// and uncovers it (TransitionOutAsync).
	/// </summary>
	public class TallenorSceneTransitionBase : MonoBehaviour
	{
		public virtual IEnumerator TransitionInAsync()
		{
			yield break;
		}

		public virtual IEnumerator TransitionOutAsync()
		{
			yield break;
		}
	}
}
