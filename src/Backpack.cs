using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Backpack. The items the player carries, with their counts.
/// </summary>
[Serializable]
public class Backpack : MonoBehaviour {

	private Dictionary<GameObject, uint> mItems = new Dictionary<GameObject, uint>( );
	/// <summary>
	/// The live map of the items.
	/// </summary>
	public virtual Dictionary<GameObject, uint> getItemMap ( ) {
		return mItems;
	}
}
