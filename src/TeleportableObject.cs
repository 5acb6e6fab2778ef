using System;
using UnityEngine;
/// <summary>
/// Teleportable object.
/// </summary>
[Serializable]
public class TeleportableObject : MonoBehaviour{
	
	/// <summary>
	/// Teleporting is allowed only while this flag is set; run state changes and allowTeleportation
	/// both toggle it.
	/// </summary>
	private bool mAllowTeleportation;
	
	public TeleportableObject ( ) {
		mAllowTeleportation = true;
	}
	/// <summary>
	/// Enters the state.
	/// </summary>
	public virtual void onEnterStateRun ( ) {
		// Re-enables teleporting on entering a run only when the path is longer than two entries.
		if ( gameObject.GetComponent<PathManager>( ).path.Count > 2 ) 
			mAllowTeleportation = true;
	}
	/// <summary>
	/// Leaves the state.
	/// </summary>
	public virtual void onLeaveStateRun ( ) {
		mAllowTeleportation = false;
	}
	/// <summary>
	/// Teleports the object.
	/// </summary>
	/// <param name='destination'>
	/// Destination.
	/// </param>
	public virtual void teleportTo ( Transform destination ) {
		if ( mAllowTeleportation ) {
			// The Idle event is fired before the move, so the player is out of its run state when
			// it lands.
			FSMUtil.fireEvent( gameObject, "Idle" );
			transform.position = destination.position;
			
			// A teleport always drops any carried totem.
			if ( gameObject.GetComponent<TotemMoving>( ) )
				gameObject.GetComponent<TotemMoving>( ).totem = null;
		}
	}
	/// <summary>
	/// Allows the teleportation.
	/// </summary>
	/// <param name='canTeleport'>
	/// If set to <c>true</c> can teleport.
	/// </param>
	public virtual void allowTeleportation ( bool canTeleport ) {
		mAllowTeleportation = canTeleport;
	}
	
}
