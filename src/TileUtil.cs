using System;
using UnityEngine;

/// <summary>
/// Tile helpers.
/// </summary>
public static class TileUtil {
	/// <summary>
	/// The tile nearest to the position, null when there is none.
	/// </summary>
	public static Tile tileFromPosition ( Vector3 position ) {
		Tile nearest = null;
		foreach ( Tile tile in ( Tile[ ] ) UnityEngine.Object.FindObjectsOfType( typeof( Tile ) ) )
			if ( !nearest || Vector3.Distance( tile.transform.position, position ) < Vector3.Distance( nearest.transform.position, position ) )
				nearest = tile;
		return nearest;
	}
}
