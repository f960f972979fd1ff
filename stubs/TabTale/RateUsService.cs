// Stand-in for the rate-us service of TabTale's SDK. It asks the player to rate the game on the third launch
// (counted in PlayerPrefs), through ShowRateUs, and records the player's answers (Results).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TabTale
{
    public enum RateUsDialogResult { Rate, Close }

    public interface IRateUsService
    {
        void DialogResultEvent(RateUsDialogResult result, bool askAgain);
    }

    public class RateUsService : IRateUsService
    {
        const string LaunchesKey = "RateUs_Launches";
        const int PromptLaunch = 3;

        /// <summary>Raised when the player is to be asked.</summary>
        public event Action ShowRateUs;

        public List<(RateUsDialogResult result, bool askAgain)> Results { get; } = new List<(RateUsDialogResult, bool)>();

        /// <summary>Counts a launch of the game and asks on the third.</summary>
        public void OnLaunch()
        {
            int launches = PlayerPrefs.GetInt(LaunchesKey) + 1;
            PlayerPrefs.SetInt(LaunchesKey, launches);
            if (launches == PromptLaunch) ShowRateUs?.Invoke();
        }

        public void DialogResultEvent(RateUsDialogResult result, bool askAgain)
        {
            Results.Add((result, askAgain));
            Console.Out.WriteLine($"RateUs: {result} (ask again: {askAgain})");
        }
    }
}
