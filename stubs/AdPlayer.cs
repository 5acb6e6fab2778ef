// Stand-in for the ad player: answers OnAdvertise by printing that an ad would play. Grants nothing.
using System;
using UnityEngine;

[Serializable]
public class AdPlayer : MonoBehaviour {

	public virtual void OnAdvertise ( bool rewarded ) {
		Debug.Log( "An ad would play here (rewarded: " + rewarded + ")" );
	}
}
