using System;
using UnityEngine;

/// <summary>
/// Hide area. Actual area that the player can get in and out, must have a small delay and fire the right state to put the player 
/// on hide mode.
/// </summary>
[Serializable]
public class HideArea : CommonBehaviour {
    
	public string targetTag;
	
	public AudioClip[] hideAudio;
	
	public GameObject[] hideEffects;
	
	public HideArea ( ) {
		targetTag = "Player";
	}
	/// <summary>
	/// When the player enters it, then enable the player mesh hide option and the totem.
	/// </summary>
	/// <param name='other'>
	/// The Collider
	/// </param>
	public override void OnTriggerEnter ( Collider other ) {
		if ( other.gameObject.tag == targetTag )
			ExecuteDelayed(new Action(delegate {
				FSMUtil.fireEvent( other.gameObject, "Hide" );
				PlayRandomSound( hideAudio );
				PlayEffects( hideEffects );
			}), 0f);
	}
}
