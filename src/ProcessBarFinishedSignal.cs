/*
 * Signal that FinishStarManager dispatches when its bar animation ends, just before destroying
 * itself.
 */
using strange.extensions.signal.impl;

public class ProcessBarFinishedSignal : Signal
{

}
