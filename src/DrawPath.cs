using System;
using UnityEngine;

/// <summary>
/// Draw path. Tells whether the player's path may take another tile.
/// </summary>
[Serializable]
public class DrawPath : MonoBehaviour {

	public bool canContinue = true;
}
