using TabTale;

namespace ZenmeNia
{
	/// <summary>
	/// The game's ads, through the publisher's ads service.
	/// </summary>
	public class TallenorAdsControl
	{
		public bool RVReady
		{
			get { return AdsService.IsRewardedVideoReady; }
		}

		public void showMoreApps()
		{
			AdsService.ShowMoreApps();
		}

		/// <summary>
		/// Shows a rewarded video for the requester, which is told when it was watched.
		/// </summary>
		public void RequesetRV(ITallenorLockableStateControl requester)
		{
			AdsService.ShowRewardedVideo(watched =>
			{
				if (watched)
					requester.OnRvReleased();
			});
		}
	}
}
