/*
 * Declares a Strange IoC signal that dispatches an int and a bool.
 */
using UnityEngine;
using strange.extensions.signal.impl;


namespace Game
{
    public class GoldUpdateSignal : Signal<int, bool>
    {
        public GoldUpdateSignal() : base()
        {

        }
    }
}
