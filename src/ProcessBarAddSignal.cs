/*
 * Declares a signal that carries one integer payload to its listeners.
 */
using strange.extensions.signal.impl;

public class ProcessBarAddSignal : Signal<int>
{

}
