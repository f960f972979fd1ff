/*
 * Declares a Strange IoC signal whose listeners receive a GameButtonStateControl.
 */
using UnityEngine;
using strange.extensions.signal.impl;

namespace Game
{
    public class GoldBuySignal : Signal<GameButtonStateControl>
    {
        public GoldBuySignal() : base()
        {

        }
    }
}
