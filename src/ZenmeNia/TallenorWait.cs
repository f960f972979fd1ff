using System.Collections;

namespace ZenmeNia
{
	public static class TallenorWait
	{
		/// <summary>
		/// Yields until that many frames have passed.
		/// </summary>
		public static IEnumerator WaitForFrame(int frames)
		{
			for (int i = 0; i < frames; i++)
				yield return null;
		}
	}
}
