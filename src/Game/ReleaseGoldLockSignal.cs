/*
 * Declares a Strange IoC signal that dispatches with no arguments.
 */
using UnityEngine;
using strange.extensions.signal.impl;


namespace Game
{
    public class ReleaseGoldLockSignal : Signal
    {
        public ReleaseGoldLockSignal() : base()
        {

        }
    }

}
