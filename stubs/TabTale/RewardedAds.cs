// Stand-in for the rewarded-ad requests of TabTale's SDK: the game asks with RequestRewardedAdsSignal and hears
// back on RewardedAdResultSignal with the same element data.
using strange.extensions.signal.impl;

namespace TabTale
{
    public enum GameElementType { State, Item, Currency }

    public class GameElementData
    {
        public GameElementData(GameElementType type, string key, int value)
        {
            this.type = type;
            this.key = key;
            this.value = value;
        }

        public GameElementType type { get; }
        public string key { get; }
        public int value { get; }
    }

    public class RequestRewardedAdsSignal : Signal<GameElementData> { }

    public class RewardedAdResultSignal : Signal<bool, GameElementData> { }
}
