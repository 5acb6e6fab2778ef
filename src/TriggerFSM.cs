/*
 * Two-state machine that turns relatedBehaviours on when entering Enabled and off when entering
 * Disabled, switched by enableEvent and disableEvent.
 */
using System;
using UnityEngine;

[System.Serializable]
public class TriggerFSM : FiniteStateMachine {

	public MonoBehaviour[] relatedBehaviours;
	public string enableEvent;
	public string disableEvent;
	
	public TriggerFSM ( ) : base ( ) {
		
        enableEvent = "DoorTriggerEnter";
        disableEvent = "DoorTriggerExit";
		
	}
	
	public override void Awake () {
		state = "Enabled";
	
		// The event names are read at Awake, so changing the fields afterwards leaves these
		// transitions unchanged.
		addTransition( "Enabled", this.disableEvent, "Disabled" );
		addTransition( "Disabled", this.enableEvent, "Enabled" );
	}
	
	private void onEnterStateEnabled ( ) {
		SetRelatedEnabled( true );
	}
	
	private void onEnterStateDisabled ( ) {
		SetRelatedEnabled( false );
	}
	
	private void SetRelatedEnabled( bool enabled ) {
		// Unset or destroyed entries fail the Unity truthiness check and are skipped.
		foreach(MonoBehaviour mb in this.relatedBehaviours)		
			if( mb )
				mb.enabled = enabled;
	}
	

}
