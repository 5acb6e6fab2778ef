using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Finish selector works just like a tile selector. If a player enters it, then the game is won. Also acts as a tile to solve the bug of player checking the 
/// tiles constantly. 
/// </summary>
[Serializable]
public class FinishSelector : MonoBehaviour{
	
	public FinishTile[] finishList;
	
	
	/// <summary>
	/// Players that reached the finish, kept for the win check.
	/// </summary>
	private List<GameObject> mPlayerList;
	
	public FinishSelector ( ) {
		mPlayerList = new List<GameObject>( );
	}
	
	public virtual void Start () {

			// find the closest tile in the correct place with the correct scale and size
		Tile tile = TileUtil.tileFromPosition( gameObject.transform.position );
		// snap it into the middle of a tile.
		gameObject.transform.position = tile.gameObject.transform.position;
	}
	

	/// <summary>
	/// Raises the trigger enter event.
	/// </summary>
	/// <param name='other'>
	/// Other.
	/// </param>
	public virtual void OnTriggerEnter ( Collider other ) {
		foreach ( FinishTile tile in finishList )
			if ( tile.isEmpty && other.gameObject.GetComponent<Player>( ) ) {
				GameObject player = other.gameObject;
				
				if( validateTotems( ) ) {

    				tile.OnTriggerStay(other);
    				mPlayerList.Add( player );
					
					// later
    				CoroutineUtil.runWithDelay( this, 3.5f, "finishGame" );
    				break;
				}
			}
	}
	/// <summary>
	/// Checks that no totem stands on the finish tile.
	/// </summary>
	private bool validateTotems( ) {
		Tile fTile = TileUtil.tileFromPosition( gameObject.transform.position );
						
		// Scans the whole scene on every check, so the cost grows with the number of totems.
		TotemController[] totems = ( TotemController[ ] ) FindObjectsOfType( typeof( TotemController ) );
		
		foreach ( TotemController totemController in totems ) {
			Tile tt = TileUtil.tileFromPosition( totemController.gameObject.transform.position );
			if( tt == fTile )
				return false;
		}
		
		return true;
	}
	/// <summary>
	/// Fires the player in.
	/// </summary>
	protected virtual void finishGame( ) {
		
		// Wins only when enough players arrived, as set by the first finish tile, and all of them
		// have gone inactive; otherwise teleports are re-snapped.
		if( mPlayerList.Count >= finishList[0].numberOfPlayersToWin && isReadyPlayers( ) )
			GameObject.FindWithTag( "GameController" ).GetComponent<GameController>( ).winLevel( );
		else GameController.sharedInstance( ).updateTeleports( );
	}
	
	/// <summary>
	/// Determines whether the players are ready.
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance is ready players; otherwise, <c>false</c>.
	/// </returns>
	private bool isReadyPlayers ( ) {
		bool flag = true;

		foreach ( GameObject player in mPlayerList ) {
			// A player counts as ready only once it is inactive in the hierarchy.
			flag = flag && !player.activeInHierarchy;
        }
		
		return flag;
	}
}
