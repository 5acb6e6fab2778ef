/*
 * Scrolls this object's material texture offset every frame at uvAnimationRate units per second.
 */
using System;
using UnityEngine;

/// <summary>
/// Animate UV.
/// </summary>
[Serializable]
public class AnimateUV : MonoBehaviour {

	public Vector2 uvAnimationRate;
	
	public AnimateUV ( ) {
		// The default scrolls one full texture width per second along U.
		uvAnimationRate = new Vector2( 1.0f, 0 );
	}
	
	public virtual void Update () {
		GetComponent<Renderer>( ).material.mainTextureOffset += uvAnimationRate * Time.deltaTime;
	}
}
