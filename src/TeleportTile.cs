using System;
using UnityEngine;

/// <summary>
/// Teleport tile. Sends a teleportable object that enters it to the tile of its pair.
/// </summary>
[Serializable]
public class TeleportTile : MonoBehaviour {

	public TeleportTile target;

	private Tile mTile;
	/// <summary>
	/// Finds the tile it stands on.
	/// </summary>
	public virtual void Start ( ) {
		mTile = TileUtil.tileFromPosition( transform.position );
	}

	public virtual void OnTriggerEnter ( Collider other ) {
		TeleportableObject teleportable = other.GetComponent<TeleportableObject>( );
		if ( teleportable && target )
			teleportable.teleportTo( target.mTile.transform );
	}
}
