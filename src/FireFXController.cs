/*
 * Shows or hides this object's renderer when isFireEnabled is called.
 */
using System;
using UnityEngine;

[Serializable]
public class FireFXController : MonoBehaviour{
	
	public FireFXController ( ) {
	}

	public virtual void isFireEnabled ( bool value ) {
		GetComponent<Renderer>( ).enabled = value;
	}

	
}
