// Stand-in for the publisher SDK's publishing part (TabTale.Publishing): the signal of an ad location shown.
using strange.extensions.signal.impl;

namespace TabTale.Publishing
{
    /// <summary>What an ad location showed: whether a source (an ad) was assigned to it.</summary>
    public class LocationResult
    {
        public bool sourceAssigned;
    }

    public class LocationShownSignal : Signal<LocationResult> { }
}
