/*
 * Holds the role's face animations as shared read-only entries, built once when the class is first
 * used. Each entry is a clip name, a second string and a wrap mode.
 */
using UnityEngine;

namespace Game
{
	/// <summary>
	/// The role's face animations.
	/// </summary>
	public static class GameAnimatorData
	{
		/// <summary>
		/// These four pass an empty second string, and only Face_stay loops.
		/// </summary>
		public static readonly CCAnimationData Face_standby = new CCAnimationData("face_standby", string.Empty, WrapMode.Once);
		public static readonly CCAnimationData Face_closeeye = new CCAnimationData("face_closeeye", string.Empty, WrapMode.Once);
		public static readonly CCAnimationData Face_openeye = new CCAnimationData("face_openeye", string.Empty, WrapMode.Once);
		public static readonly CCAnimationData Face_stay = new CCAnimationData("face_stay", string.Empty, WrapMode.Loop);
		/// <summary>
		/// These three alone pass a path under "voice/" named after their clip. Each plays once.
		/// </summary>
		public static readonly CCAnimationData Face_happylook = new CCAnimationData("face_happylook", "voice/player@face_happylook", WrapMode.Once);
		public static readonly CCAnimationData Face_nod = new CCAnimationData("face_nod", "voice/player@face_nod", WrapMode.Once);
		public static readonly CCAnimationData Face_sing = new CCAnimationData("face_sing", "voice/player@face_sing", WrapMode.Once);
	}
}
