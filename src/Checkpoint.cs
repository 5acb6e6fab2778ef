using System;
using UnityEngine;

/// <summary>
/// Checkpoint. A player entering it makes it the place to resurrect at.
/// </summary>
[Serializable]
public class Checkpoint : MonoBehaviour {

	public virtual void OnTriggerEnter ( Collider other ) {
		if ( other.gameObject.tag == "Player" )
			GameController.checkpointSet( this );
	}
}
