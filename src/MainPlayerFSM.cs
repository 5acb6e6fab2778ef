using System;
using UnityEngine;

/// <summary>
/// Main player FSM. Idle, running, hidden or dead; dying loses the level.
/// </summary>
[Serializable]
public class MainPlayerFSM : FiniteStateMachine {

	public override void Awake ( ) {
		state = "Idle";

		addTransition( "Idle", "Run", "Run" );
		addTransition( "Hide", "Run", "Run" );
		addTransition( "Run", "Idle", "Idle" );
		addTransition( "Idle", "Hide", "Hide" );
		addTransition( "Run", "Hide", "Hide" );
		// A hidden player can not be attacked.
		addTransition( "Idle", "attack", "Dead" );
		addTransition( "Run", "attack", "Dead" );
		addTransition( "Dead", "Ressurect", "Idle" );
	}

	private void onEnterStateDead ( ) {
		GameController.sharedInstance( ).loseLevel( );
	}
}
