using Game;
using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// Plays the game's sounds: an effect's clip is Resources "audio/" + its id, or a clip's path;
	/// the background music loops on its own source.
	/// </summary>
	public static class TallenorAudio
	{
		private static AudioSource s_SoundSource;
		private static AudioSource s_MusicSource;

		/// <summary>
		/// Whether the game's sound is on.
		/// </summary>
		public static bool IsOn { get; set; } = true;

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
			PlaySound(GetClip(audioId), loop);
		}

		public static void PlaySound(string path, bool loop = false)
		{
			PlaySound(Resources.Load<AudioClip>(path), loop);
		}

		private static void PlaySound(AudioClip clip, bool loop)
		{
			if (s_SoundSource == null)
				s_SoundSource = NewSource("~TallenorAudio");
			if (loop)
				PlayOn(s_SoundSource, clip, true);
			else
				s_SoundSource.PlayOneShot(clip);
		}

		/// <summary>
		/// The background music of that path, in a loop, in place of the one playing.
		/// </summary>
		public static void PlayBgMusic(string path)
		{
			if (s_MusicSource == null)
				s_MusicSource = NewSource("~TallenorMusic");
			PlayOn(s_MusicSource, Resources.Load<AudioClip>(path), true);
		}

		/// <summary>
		/// Pauses the background music, or plays it on from where it was.
		/// </summary>
		public static void PauseBgMusic(bool pause)
		{
			if (s_MusicSource == null)
				return;
			if (pause)
				s_MusicSource.Pause();
			else
				s_MusicSource.UnPause();
		}

		private static AudioSource NewSource(string name)
		{
			GameObject go = new GameObject(name);
			Object.DontDestroyOnLoad(go);
			return go.AddComponent<AudioSource>();
		}

		/// <summary>
		/// Plays the effect from the target's own audio source, which StopOnTarget stops.
		/// </summary>
		public static void PlayOnTarget(GameObject target, TallenorAudioID audioId, bool loop = false)
		{
			PlayOn(TallenorLoad.GetOrAddComponent<AudioSource>(target), GetClip(audioId), loop);
		}

		public static void PlayOnTarget(GameObject target, string path, bool loop = false)
		{
			PlayOn(TallenorLoad.GetOrAddComponent<AudioSource>(target), Resources.Load<AudioClip>(path), loop);
		}

		public static void StopOnTarget(GameObject target)
		{
			AudioSource source = target.GetComponent<AudioSource>();
			if (source != null)
				source.Stop();
		}

		private static void PlayOn(AudioSource source, AudioClip clip, bool loop)
		{
			source.clip = clip;
			source.loop = loop;
			source.Play();
		}
	}
}
