/*
 * Empty MonoBehaviour whose constructor, Start and Update do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class AchievmentSharpMind : MonoBehaviour {
	
	public AchievmentSharpMind ( ) {
		
	}

	public virtual void Start () {
		
	}

	public virtual void Update () {
		
	}
}
