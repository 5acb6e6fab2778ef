using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Path manager. The tiles of the player's path.
/// </summary>
[Serializable]
public class PathManager : MonoBehaviour {

	public List<Tile> path = new List<Tile>( );
}
