using Game;
using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// Plays the game's sounds: an effect's clip is Resources "audio/" + its id.
	/// </summary>
	public static class TallenorAudio
	{
		private static AudioSource s_SoundSource;

		private static AudioClip GetClip(TallenorAudioID audioId)
		{
			return Resources.Load<AudioClip>("audio/" + audioId);
		}

		/// <summary>
		/// A one-shot effect, or a looping one.
		/// </summary>
		public static void PlaySound(TallenorAudioID audioId, bool loop = false)
		{
			if (audioId == TallenorAudioID.None)
				return;
			if (s_SoundSource == null)
			{
				GameObject go = new GameObject("~TallenorAudio");
				Object.DontDestroyOnLoad(go);
				s_SoundSource = go.AddComponent<AudioSource>();
			}
			if (loop)
				PlayOn(s_SoundSource, audioId, true);
			else
				s_SoundSource.PlayOneShot(GetClip(audioId));
		}

		/// <summary>
		/// Plays the effect from the target's own audio source, which StopOnTarget stops.
		/// </summary>
		public static void PlayOnTarget(GameObject target, TallenorAudioID audioId, bool loop = false)
		{
			PlayOn(TallenorLoad.GetOrAddComponent<AudioSource>(target), audioId, loop);
		}

		public static void StopOnTarget(GameObject target)
		{
			AudioSource source = target.GetComponent<AudioSource>();
			if (source != null)
				source.Stop();
		}

		private static void PlayOn(AudioSource source, TallenorAudioID audioId, bool loop)
		{
			source.clip = GetClip(audioId);
			source.loop = loop;
			source.Play();
		}
	}
}
