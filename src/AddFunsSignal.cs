/*
 * Parameterless Strange signal; dispatching it carries no payload to listeners.
 */
using strange.extensions.signal.impl;

public class AddFunsSignal : Signal
{

}
