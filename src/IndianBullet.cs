/*
 * Moves a projectile straight along the forward direction it had at Start, collecting
 * Player-tagged objects it touches and firing messageEvent on them through FSMUtil. It is
 * destroyed once it travels beyond range from its start, after a hit when destroyOnHit is set, or
 * after touching a non-ignored, non-player object when destroyOnCollision is set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Indian bullet.
/// </summary>
[System.Serializable]
public class IndianBullet : CommonBehaviour {
    
	public float speed;
	public float range;
	public LayerMask ignoreCollisions;
	public bool destroyOnHit;
	public string messageEvent;
	public bool destroyOnCollision;
    
    Vector3 startPosition;
    Vector3 direction;
    List<GameObject> hit;
    bool stop;
    
    public IndianBullet() {
		speed = 1f;
		range = 4f;
		messageEvent = "attack";
    }
    void Start () {
        startPosition = transform.position;
        hit = new List<GameObject>();
        direction = this.transform.forward;
    }
	
	void OnTriggerEnter( Collider other ) {
        if (stop) return;
		// A layer whose bit is set in ignoreCollisions is ignored entirely, e.g. layer 8 is tested
		// with mask bit 256.
		if( ( 1 << other.gameObject.layer & ignoreCollisions.value ) == 0 )
			if( other.gameObject.tag == "Player" )
				hit.Add( other.gameObject );
			else {
				if( destroyOnCollision )
					stop = true;
			}
    }
    
    void Update () {
		if ( stop ) {
			Destroy( gameObject );
		}else {
			this.transform.Translate( Time.deltaTime * speed * direction );
			if( hit.Count > 0 ) {
				foreach( GameObject phit in hit )
					FSMUtil.fireEvent( phit, messageEvent );
				
				if( destroyOnHit )
					Destroy( gameObject );
				
				hit.Clear( );
			}
			if ( gameObject && Vector3.Distance(this.transform.position, startPosition) > range) {
				Destroy (gameObject);
			}
		}
    }
}
