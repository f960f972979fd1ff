/*
 * Two signals carrying a HairsalonCategory, both dispatched by the shower view when its step
 * completes.
 */
using UnityEngine;

using strange.extensions.signal.impl;

/// <summary>
/// 转场到下一步
/// </summary>
public class HairSalonToNextStepSignal : Signal<HairsalonCategory>
{
	
}

public class HairSalonPlayCompletePSSignal : Signal<HairsalonCategory>
{

}
