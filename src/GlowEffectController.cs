/*
 * Swaps between this object's glow renderer and someModel's renderer, showing one and hiding the
 * other, and can destroy this object.
 */
using System;
using UnityEngine;

[Serializable]
public class GlowEffectController : MonoBehaviour{
	
	public GameObject someModel;
	
	public GlowEffectController ( ){
	}

	public virtual void activateGlowEffect ( ) {
		GetComponent<Renderer>( ).enabled = true;
		changeRenderer( false );
		
	}

	public virtual void deactivateGlowEffect ( ) {
		GetComponent<Renderer>( ).enabled = false;
		changeRenderer( true );
		
	}

	public virtual void deleteObject ( ) {
		
		Destroy( gameObject );
	}
	
	private void changeRenderer( bool isActivate ) {
		
		// Skipped when someModel is unset or has no Renderer, so only the glow toggles.
		if ( someModel && someModel.GetComponent<Renderer>( ) ) 
			someModel.GetComponent<Renderer>( ).enabled = isActivate;
	}
	
}
