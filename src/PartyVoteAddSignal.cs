/*
 * Carries a position and a flag; AddProgress counts a like when the flag is true.
 */
using UnityEngine;

public class PartyVoteAddSignal : strange.extensions.signal.impl.Signal<Vector3,bool>
{
}
