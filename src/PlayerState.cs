using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player state class holds the state of the world for a particular player at a particular tile.
/// This state of the world is forward evalulated based on what the player has in his hands at that 
/// point in the path.
/// </summary>
[Serializable]
public class PlayerState{
	
	/// <summary>
	/// One snapshot of what the player holds at one tile of the path.
	/// </summary>
	private bool mIsWet;
	private bool mIsValid;
	private bool mTryDoor;
	private bool mIsTotem;
	/// <summary>
	/// Objects held at this point in the path; duplicates are allowed, and removeState drops only
	/// one match.
	/// </summary>
	private List<GameObject> mStateList;
	private int mMoneyItemOnPath;   // Count how many money item is passed to achive combo logic
	private Tile mTile;
	
	public PlayerState ( ) {
		// A new state is valid by default, so the path can continue unless a tile sets this to
		// false.
		mIsValid = true;
		mStateList = new List<GameObject>( );
	}
	/// <summary>
	/// Initializes the state list based on the backpack representation. 
	/// </summary>
	/// <param name='items'>
	/// Items.
	/// </param>
	public virtual void initializeStateList ( Dictionary<GameObject, uint> items ) {
		// Only the Backpack keys are copied; the counts in the map are ignored.
		foreach ( GameObject item in items.Keys )
			mStateList.Add( item );
		mMoneyItemOnPath = 0;
	}
	/// <summary>
	/// Gets or sets the state list. May be used for clonning.
	/// </summary>
	/// <value>
	/// The state list.
	/// </value>
	public virtual List<GameObject> stateList {
		get {
			return mStateList;
		}
		set {
			mStateList = value;
		}
	}
	/// <summary>
	/// Clone this instance. Make itself.
	/// </summary>
	public virtual PlayerState clone ( ) {
		PlayerState copy = new PlayerState( );
		copy.isValid = mIsValid;
		// The list is copied, so changes to the clone's items leave this state unchanged; the
		// GameObjects themselves are shared.
		copy.stateList = new List<GameObject>( mStateList );
		copy.tryDoor = mTryDoor;
		// The tile reference is shared; addState replaces it on the clone anyway.
		copy.tile = mTile;
		
		copy.wet = mIsWet;
		copy.isTotem = mIsTotem;
		copy.moneyItemCount = mMoneyItemOnPath;
		
		return copy;
	}
	/// <summary>
	/// Adds the state.
	/// </summary>
	public virtual void addState ( GameObject item ) {
		mStateList.Add( item );
	}
	/// <summary>
	/// Removes the state.
	/// </summary>
	public virtual void removeState ( GameObject item ) {
		mStateList.Remove( item );
	}
	/// <summary>
	/// Determines whether this instance holds the specified item.
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance holds the specified item; otherwise, <c>false</c>.
	/// </returns>
	/// <param name='item'>
	/// Item.
	/// </param>
	public virtual bool hasState ( GameObject item ) {
		return mStateList.Contains( item );
	}
	/// <summary>
	/// Tries to open a Door.
	/// </summary>
	/// <value>
	/// <c>true</c> if this instance can open a Door.; otherwise, <c>false</c>.
	/// </value>
	public virtual bool tryDoor {
		get {
			return mTryDoor;
		}
		set {
			mTryDoor = value;
		}
	}
	/// <summary>
	/// Gets or sets a value indicating whether this instance can walk in water.
	/// </summary>
	/// <value>
	/// If I can walk in water <c>true</c>.
	/// </value>
	public virtual bool wet {
		get {
			return mIsWet;
		}
		set {
			mIsWet = value;
		}
	}
	/// <summary>
	/// Gets or sets a value indicating whether this instance is totem.
	/// </summary>
	/// <value>
	/// If I can is carying a totem <c>true</c>.
	/// </value>
	public virtual bool isTotem {
		get {
			return mIsTotem;
		}
		set {
			mIsTotem = value;
		}
	}
	/// <summary>
	/// Gets or sets a value indicating whether this state is valid.
	/// </summary>
	/// <value>
	/// If the path may go on from this state <c>true</c>.
	/// </value>
	public virtual bool isValid {
		get {
			return mIsValid;
		}
		set {
			mIsValid = value;
		}
	}
	
	public virtual Tile tile {
		get {
			return mTile;
		}
		set {
			mTile = value;
		}
	}
	
	public virtual int moneyItemCount{
		get {
			return mMoneyItemOnPath;
		}
		set {
			mMoneyItemOnPath = value;
		}
	}
	
}
