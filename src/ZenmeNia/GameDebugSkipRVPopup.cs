using System;
using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// The debug popup that asks whether to skip a rewarded video: its "skip" and "watch" buttons
	/// answer onButtonClicked (true to skip) and close it.
	/// </summary>
	public class GameDebugSkipRVPopup : TallenorGenericPopupBase
	{
		public event Action<bool> onButtonClicked;

		protected override void OnButtonClickWithButtonName(string buttonName)
		{
			base.OnButtonClickWithButtonName(buttonName);
			if (buttonName != "skip" && buttonName != "watch")
				return;
			if (onButtonClicked != null)
				onButtonClicked(buttonName == "skip");
			ClosePopup();
		}
	}
}
