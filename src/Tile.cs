using System;
using UnityEngine;

/// <summary>
/// A tile of the board.
/// </summary>
[Serializable]
public class Tile : MonoBehaviour {

	/// <summary>
	/// Class name of the tile's factory component, e.g. "DoorFactory"; empty on a plain tile.
	/// </summary>
	public string currentFactory = string.Empty;
	/// <summary>
	/// A totem stands locked on this tile.
	/// </summary>
	public bool totemLocked;
}
