using System;
using UnityEngine;

/// <summary>
/// State machine helpers.
/// </summary>
public static class FSMUtil {
	/// <summary>
	/// Fires the event on the object's state machines.
	/// </summary>
	public static void fireEvent ( GameObject target, string eventName ) {
		foreach ( FiniteStateMachine fsm in target.GetComponents<FiniteStateMachine>( ) )
			fsm.fireEvent( eventName );
	}
}
