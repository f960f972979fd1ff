/*
 * Carries a PartyVoteType to the catwalk and vote controllers' handlers.
 */
using UnityEngine;

public class PartyVoteTypeSignal : strange.extensions.signal.impl.Signal<PartyVoteType>
{

}
