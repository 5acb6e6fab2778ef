/*
 * Tile state machine that starts in Default, where single events lead to DoorBlocked, PlayerHasKey
 * or TriggerPressed; it defines no transitions back.
 */
using System;
using UnityEngine;

[Serializable]
public class TileFSM : FiniteStateMachine{
	
	public TileFSM ( ) {
	}

    public override void Awake()
    {
        state = "Default";

        addTransition("Default", "OnDoorBlocked", "DoorBlocked");
        addTransition("Default", "OnPlayerHasKey", "PlayerHasKey");
        addTransition("Default", "OnTriggerPressed", "TriggerPressed");
    }
}
