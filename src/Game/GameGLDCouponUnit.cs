namespace Game
{
	/// <summary>
	/// The sale coupons of the dress-up scenes. The map makes one coupon at a time: the first for
	/// Jumpy (the first-time flow's sale), then for a scene picked at random.
	/// </summary>
	public class GameGLDCouponUnit : GameGLDUnit
	{
		public GameGLDCouponItemData CurCouponItem;
		public int CreatedCount;

		public TallenorSceneID[] CouponSceneIds
		{
			get
			{
				return new[]
				{
					TallenorSceneID.Dressup_Evening, TallenorSceneID.Dressup_Clubbing, TallenorSceneID.Dressup_Urban,
					TallenorSceneID.Dressup_Casual, TallenorSceneID.Dressup_Designer, TallenorSceneID.Dressup_Accessory,
					TallenorSceneID.Dressup_Sport,
				};
			}
		}

		/// <summary>
		/// The coupon for that scene, or null when it has none.
		/// </summary>
		public GameGLDCouponItemData GetCouponItemData(TallenorSceneID sceneId)
		{
			return CurCouponItem != null && CurCouponItem.SceneID == sceneId ? CurCouponItem : null;
		}

		/// <summary>
		/// The scenes a sale can be held in.
		/// </summary>
		public TallenorSceneID[] GetAvaibleSceneIds()
		{
			return CouponSceneIds;
		}

		/// <summary>
		/// The scene's coupon is used: its sale starts.
		/// </summary>
		public void ConsumeCouponItem(TallenorSceneID sceneId)
		{
			if (GetCouponItemData(sceneId) == null)
				return;
			CurCouponItem = null;
			Save();
		}

		/// <summary>
		/// Makes the map's coupon and tells the map (GameMapCreateCouponSignal), which shows its
		/// balloon.
		/// </summary>
		public GameGLDCouponItemData CreateCouponForMap()
		{
			TallenorSceneID[] ids = CouponSceneIds;
			TallenorSceneID sceneId = CreatedCount == 0 ? TallenorSceneID.Dressup_Sport : ids[UnityEngine.Random.Range(0, ids.Length)];
			CurCouponItem = new GameGLDCouponItemData { SceneID = sceneId };
			CreatedCount++;
			Save();
			TallenorRoot.GetInstance<GameMapCreateCouponSignal>().Dispatch();
			return CurCouponItem;
		}
	}
}
