using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player path fSM keeps track of the snapshot of the state of the world as the player moves from tile to tile.
/// This can only be computed on the tile, thus fSM. 
/// </summary>
[Serializable]
public class PlayerPathFSM : MonoBehaviour{
	
	/// <summary>
	/// One snapshot per tile in path order; index 0 is the seed state built in startPath, and the
	/// tiles follow from index 1.
	/// </summary>
	private List<PlayerState> mTileState;
	private bool mIsWet;
	
	public PlayerPathFSM ( ) {
		mTileState = new List<PlayerState>( );
	}
	/// <summary>
	/// Starts the path.
	/// </summary>
	/// <param name='tile'>
	/// Tile.
	/// </param>
	public virtual void startPath ( Tile tile ) {
		// The seed state is built before the list is cleared, so it never carries anything from an
		// earlier path.
		PlayerState newState = new PlayerState( );
		
		mTileState.Clear( );
		
		// The seed state starts with every item key currently in the Backpack map.
		newState.initializeStateList( gameObject.GetComponent<Backpack>( ).getItemMap( ) );
		if ( mIsWet ) newState.wet = true;
		
		// Carrying a totem at the start marks the whole path as totem until a later state clears
		// it.
		newState.isTotem = gameObject.GetComponent<TotemMoving>( ).totem != null;
		newState.tryDoor = tile.currentFactory == "DoorFactory";
		
		mTileState.Add( newState );
		
		// With only the seed in the list, addState reuses index 0 as the first tile's state
		// instead of processing it.
		addState( tile );
	}
	
	public virtual void isWet ( bool value ) {
		mIsWet = value;
	}
	/// <summary>
	/// Adds the tile in the order it gets selected.
	/// </summary>
	public virtual void addTile ( Tile tile ) {
		addState( tile );
	}
	/// <summary>
	/// Removes the tile from the path.
	/// </summary>
	/// <param name='tile'>
	/// Tile.
	/// </param>
	public virtual void removeTile ( Tile tile ) {
		removeTile( tile, false );
    }
    /// <summary>
    /// Removes the tile from the path.
    /// </summary>
    /// <param name='tile'>
    /// Tile.
    /// </param>
    /// <param name='isSilence'>
    /// Is silence.
    /// </param>
    public virtual void removeTile ( Tile tile, bool isSilence  ) {
		// Removal always drops the last state, whatever tile is passed in, so callers must remove
		// tiles in reverse order of selection.
		if ( mTileState.Count > 0 )  {
			tile.transform.BroadcastMessage( "deleteObjectLightingTile", SendMessageOptions.DontRequireReceiver );

			ITileFactory factory = tile.transform.gameObject.GetComponent( tile.currentFactory ) as ITileFactory;

			// A silent removal skips the factory's deselect step.
			if ( factory != null && !isSilence ) 
				factory.deselectTile( );

			mTileState.RemoveAt( mTileState.Count - 1 );
			
			// Tile behaviours are re-run against the new last state so their effects match the
			// shortened path.
			refreshTileList( );
			
			// With an empty path, drawing is always allowed again.
			if ( mTileState.Count > 0 )  {
                gameObject.GetComponent<DrawPath>( ).canContinue = mTileState[ mTileState.Count - 1 ].isValid && !isSilence;
				
                if (currentState != null)
                    gameObject.BroadcastMessage("updateCombo", currentState.moneyItemCount, SendMessageOptions.DontRequireReceiver);
            }
			else
				gameObject.GetComponent<DrawPath>( ).canContinue = true;
		}
	}

    /// <summary>
    /// Adds that state and queues it into the path. This will proccess the tile
    /// if it does not have a FSM, and if it is a standard tile with a mechanic behavior.
    /// </summary>
    /// <param name='tile'>
    /// Tile.
    /// </param>
    private void addState ( Tile tile ) {
		
		// Any tile that has logic to compute the player state get it from the behavior,
		// Others grab from the last state not changing it.
		if ( tile.transform.gameObject.GetComponent( tile.currentFactory ) ) {
			ITileFactory factory = tile.transform.gameObject.GetComponent( tile.currentFactory ) as ITileFactory;
			
			// With only the seed in the list, the first tile reuses the seed object itself, so
			// later edits to this state also change index 0.
			PlayerState tempState = mTileState.Count == 1 ? mTileState[ 0 ] : factory.proccessState( mTileState[ mTileState.Count - 1 ], gameObject, false );
			
			tempState.tile = tile;
			tempState.isTotem = tile.totemLocked || tempState.isTotem;
			
			mTileState.Add( tempState );
		}
		else {
			// Tiles without a matching factory component pass the previous state through
			// unchanged, except for the door flag, tile and validity.
			PlayerState temp = mTileState[ mTileState.Count - 1 ].clone( );
			
			temp.tryDoor = false;	// door is only open when it is selected
			
			temp.tile = tile;
			temp.isValid = true;
			temp.isTotem = tile.totemLocked || temp.isTotem;
			
			mTileState.Add( temp );
		}
		
		// can not continue if the last state added is not valid, AKA mechanic set the next tile as invalid.
		gameObject.GetComponent<DrawPath>( ).canContinue = mTileState.Count <= 1 || mTileState[ mTileState.Count - 1 ].isValid;
		
		
		if (currentState != null)
            gameObject.BroadcastMessage("updateCombo", currentState.moneyItemCount, SendMessageOptions.DontRequireReceiver);
        
	}
    /// <summary>
    /// Validates the next tile.
    /// </summary>
    public virtual bool validateNextTile ( Tile tile ) {
        // previousState is non-null only once the path holds at least two tiles after the seed.
        if( previousState != null ) {
            PlayerState tempState = previousState.clone( );
            if( tile.transform.gameObject.GetComponent( tile.currentFactory ) ) {
                ITileFactory factory = tile.transform.gameObject.GetComponent( tile.currentFactory ) as ITileFactory;
                // The check passes true as the last argument, while addState passes false when it
                // records a tile.
                tempState = factory.proccessState( currentState, gameObject, true );
                if( tile.currentFactory != "DoorFactory" ) tempState.tryDoor = false;
            }
            else {
                tempState.tryDoor = false;
                tempState.isValid = tile.currentFactory != "DoorFactory";
            }
            return tempState != null && tempState.isValid;
        }
        
        // Without enough history, only a door tile is rejected.
        return tile.currentFactory != "DoorFactory";
    }

    private void refreshTileList ( ) {
		foreach ( PlayerState state in mTileState ) {
			Tile tile = state.tile;
			if ( tile && tile.transform.gameObject.GetComponent( tile.currentFactory ) )
				if ( tile != mTileState[ 0 ].tile ) // Cant process first tile, because it wont have any state to process
                    if (mTileState.Count != 1) { 
					ITileFactory factory = tile.transform.gameObject.GetComponent( tile.currentFactory ) as ITileFactory;
				    // Every behaviour on the path is processed against the last state, not the
				    // state recorded for its own tile.
				    factory.proccessState( mTileState[mTileState.Count - 1], gameObject, true );
				}
		}
	}
	/// <summary>
	/// Gets the state of the current.
	/// </summary>
	/// <value>
	/// The state of the current.
	/// </value>
	public virtual PlayerState currentState {
		get {
            // Null until at least one tile follows the seed, so a lone seed is never reported as
            // the current state.
            return mTileState.Count > 1 ? mTileState[mTileState.Count - 1] : null;
        }
	}
	
	public virtual PlayerState previousState {
		get {
			return mTileState.Count > 2 ? mTileState[ mTileState.Count - 2 ] : null;
		}
	}
	
	public virtual bool isTotem {
		get {
			return mTileState.Count > 0 && mTileState[ mTileState.Count - 1 ].isTotem;
		}
		set {
			if ( mTileState.Count > 0 ) mTileState[ mTileState.Count - 1 ].isTotem = value;
		}
	}
	
}
