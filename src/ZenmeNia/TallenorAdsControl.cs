using System;
using System.Collections;
using TabTale;
using TabTale.Publishing;

namespace ZenmeNia
{
	/// <summary>
	/// The game's ads, through the publisher's ads service. A rewarded-ad request
	/// (RequestRewardedAdsSignal) shows a video and answers on RewardedAdResultSignal.
	/// </summary>
	public class TallenorAdsControl
	{
		public TallenorAdsControl()
		{
			TallenorRoot.GetInstance<RequestRewardedAdsSignal>().AddListener(data =>
				AdsService.ShowRewardedVideo(watched => TallenorRoot.GetInstance<RewardedAdResultSignal>().Dispatch(watched, data)));
		}

		public bool RVReady
		{
			get { return AdsService.IsRewardedVideoReady; }
		}

		/// <summary>
		/// Shows an interstitial, if one can show, and tells whether one could and whether it did;
		/// its location is reported shown (LocationShownSignal).
		/// </summary>
		public IEnumerator showInterstitial(Action<bool, bool> onDone)
		{
			bool shown = false;
			AdsService.ShowInterstitial("sale_transition", result => shown = result);
			yield return null;
			TallenorRoot.GetInstance<LocationShownSignal>().Dispatch(new LocationResult { sourceAssigned = shown });
			onDone(shown, shown);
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
