using System;
using UnityEngine;

/// <summary>
/// Finish tile. A place at the finish that one player may go into.
/// </summary>
[Serializable]
public class FinishTile : MonoBehaviour {

	public int numberOfPlayersToWin = 1;
	public bool isEmpty = true;
	/// <summary>
	/// A player on it goes in: the tile is taken and the player leaves the board.
	/// </summary>
	public virtual void OnTriggerStay ( Collider other ) {
		if ( other.GetComponent<Player>( ) ) {
			isEmpty = false;
			other.gameObject.SetActive( false );
		}
	}
}
