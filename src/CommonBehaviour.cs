using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Common behaviour. Base of the game's behaviours: the game controller's surface, with bodies that do
/// nothing, and helpers for sounds, effects and delayed actions.
/// </summary>
[Serializable]
public class CommonBehaviour : MonoBehaviour {

	public virtual void Awake ( ) { }

	public virtual void Update ( ) { }

	public virtual void OnDestroy ( ) { }

	public virtual void OnApplicationPause ( ) { }

	public virtual void OnTriggerEnter ( Collider other ) { }

	public virtual void updateScore ( int amount ) { }

	public virtual bool resurrect ( GameObject player ) { return false; }

	public virtual void respawn ( ) { }

	public virtual void pushMagic ( GameObject target ) { }

	public virtual void useMagic ( ) { }

	public virtual int calculateMagicCost ( ) { return 0; }

	public virtual bool isMagicItemActivated { get { return false; } set { } }

	public virtual bool isMainGameMode { get { return false; } set { } }

	public virtual void loseLevel ( ) { }

	public virtual void winLevel ( ) { }

	public virtual List<GameObject> magicObjectList { get { return null; } }

	public virtual void RegisterMagicObject ( GameObject magicObject ) { }

	public virtual void isMagicObject ( bool status ) { }

	public virtual float gameTime { get { return 0; } }

	public virtual int timeBonus { get { return 0; } }

	public virtual int levelScore { get { return 0; } }

	public virtual int playerScore { get { return 0; } }

	public virtual int totalScore { get { return 0; } }

	public virtual void updateTeleports ( ) { }
	/// <summary>
	/// Plays the clip once.
	/// </summary>
	public virtual void PlayOneShot ( AudioClip clip ) {
		AudioSource.PlayClipAtPoint( clip, transform.position );
	}
	/// <summary>
	/// Plays one of the clips, chosen at random.
	/// </summary>
	public virtual void PlayRandomSound ( AudioClip[] clips ) {
		PlayOneShot( clips[ UnityEngine.Random.Range( 0, clips.Length ) ] );
	}
	/// <summary>
	/// Shows each effect object.
	/// </summary>
	public virtual void PlayEffects ( GameObject[] effects ) {
		foreach ( GameObject effect in effects )
			effect.SetActive( true );
	}
	/// <summary>
	/// Runs the action after that many seconds; zero means the next frame.
	/// </summary>
	public virtual void ExecuteDelayed ( Action action, float delay ) {
		StartCoroutine( Delayed( action, delay ) );
	}

	private IEnumerator Delayed ( Action action, float delay ) {
		if ( delay > 0 ) yield return new WaitForSeconds( delay );
		else yield return null;
		action( );
	}
}
