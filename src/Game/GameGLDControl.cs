/*
 * Loads every saved unit when the component wakes, exposes each through a property that only this
 * class sets, and writes all of them back on SaveState. MainRoleKey forwards to the role profile
 * unit.
 */
using UnityEngine;

namespace Game
{
	/// <summary>
	/// The game's logic data: the units that keep the player's progress, loaded from the saved
	/// state when the control wakes.
	/// </summary>
	public class GameGLDControl : MonoBehaviour
	{
		public GameGLDClientUnit ClientUnit { get; private set; }
		public GameGLDStateUnit StateUnit { get; private set; }
		public GameGLDCouponUnit CouponUnit { get; private set; }
		public GameGLDTimerUnit TimerUnit { get; private set; }
		public GameGLDMiniGameUnit MiniGameUnit { get; private set; }
		public GameGLDRoleProfileUnit RoleProfileUnit { get; private set; }
		public GameGLDContestUnit ContestUnit { get; private set; }

		public string MainRoleKey
		{
			get { return RoleProfileUnit.MainRoleKey; }
		}

		/// <summary>
		/// Unity runs Awake before Start, so the units are ready for any Start that reads them.
		/// Before Awake, RoleProfileUnit is null and MainRoleKey cannot be read.
		/// </summary>
		private void Awake()
		{
			ClientUnit = GameGLDUnit.Load<GameGLDClientUnit>();
			StateUnit = GameGLDUnit.Load<GameGLDStateUnit>();
			CouponUnit = GameGLDUnit.Load<GameGLDCouponUnit>();
			TimerUnit = GameGLDUnit.Load<GameGLDTimerUnit>();
			MiniGameUnit = GameGLDUnit.Load<GameGLDMiniGameUnit>();
			RoleProfileUnit = GameGLDUnit.Load<GameGLDRoleProfileUnit>();
			ContestUnit = GameGLDUnit.Load<GameGLDContestUnit>();
		}

		/// <summary>
		/// Calls Save on all seven units, in the order Awake loads them.
		/// </summary>
		public void SaveState()
		{
			ClientUnit.Save();
			StateUnit.Save();
			CouponUnit.Save();
			TimerUnit.Save();
			MiniGameUnit.Save();
			RoleProfileUnit.Save();
			ContestUnit.Save();
		}
	}
}
