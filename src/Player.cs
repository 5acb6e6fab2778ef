using System;
using UnityEngine;

/// <summary>
/// Player. Marks a hero and the tile it stands on.
/// </summary>
[Serializable]
public class Player : MonoBehaviour {

	public Tile currentTile;
}
