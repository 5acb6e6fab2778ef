using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Finite state machine. An event leads from a state to another; the object hears onLeaveState and
/// onEnterState with the state's name.
/// </summary>
[Serializable]
public class FiniteStateMachine : MonoBehaviour {

	public string state;

	private Dictionary<string, string> mTransitions = new Dictionary<string, string>( );

	public virtual void Awake ( ) {
	}

	public virtual void addTransition ( string from, string eventName, string to ) {
		mTransitions[ from + "/" + eventName ] = to;
	}
	/// <summary>
	/// Fires the event; one that the current state does not have is ignored.
	/// </summary>
	public virtual void fireEvent ( string eventName ) {
		string next;
		if ( mTransitions.TryGetValue( state + "/" + eventName, out next ) ) {
			gameObject.SendMessage( "onLeaveState" + state, SendMessageOptions.DontRequireReceiver );
			state = next;
			gameObject.SendMessage( "onEnterState" + state, SendMessageOptions.DontRequireReceiver );
		}
	}
}
