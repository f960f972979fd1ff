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
	}
}
