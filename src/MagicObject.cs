using System;
using UnityEngine;

/// <summary>
/// Magic object, such as a magic bridge: using the magic shows it.
/// </summary>
[Serializable]
public class MagicObject : MonoBehaviour {

	public int cost;

	public virtual int CalculateCost ( ) {
		return cost;
	}
	/// <summary>
	/// Marks the magic as used or not, and shows the object or hides it.
	/// </summary>
	public virtual void UseMagic ( bool used ) {
		GameController.sharedInstance( ).isMagicUsed = used;
		gameObject.SetActive( used );
	}
}
