using System;
using UnityEngine;

/// <summary>
/// Tile lighting FSM. Manages the fire flames of the tile. Any tile may extend or share this FSM
/// to represent a lighting state. 
/// </summary>
[Serializable]
public class TileLightingFSM : FiniteStateMachine{
	
	/// <summary>
	/// Holds no states or transitions of its own.
	/// </summary>
	public TileLightingFSM ( ) {
		
	}
	
}
