using System;
using UnityEngine;

/// <summary>
/// Door factory. A door tile lets the path on only when the player holds its key.
/// </summary>
[Serializable]
public class DoorFactory : MonoBehaviour, ITileFactory {

	public GameObject key;
	/// <summary>
	/// A clone of the state that tries the door, valid when the state holds the key. Unless it is a
	/// check, the tile's state machine hears whether the door opens.
	/// </summary>
	public virtual PlayerState proccessState ( PlayerState state, GameObject player, bool isCheck ) {
		PlayerState result = state.clone( );
		result.tryDoor = true;
		result.isValid = state.hasState( key );
		if ( !isCheck )
			FSMUtil.fireEvent( gameObject, result.isValid ? "OnPlayerHasKey" : "OnDoorBlocked" );
		return result;
	}

	public virtual void deselectTile ( ) {
	}
}
