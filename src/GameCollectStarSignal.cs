/*
 * Declares the signal that makes every listening GameMoveStar fly to its target.
 */
using strange.extensions.signal.impl;

using ZenmeNia;

public class GameCollectStarSignal : CSRetrySingal
{
}
