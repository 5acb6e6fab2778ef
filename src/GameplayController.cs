using System;
using UnityEngine;

/// <summary>
/// Gameplay controller. Pauses and resumes the game's time.
/// </summary>
[Serializable]
public class GameplayController : MonoBehaviour {

	public virtual void Pause ( ) {
		Time.timeScale = 0;
	}

	public virtual void Resume ( ) {
		Time.timeScale = 1;
	}
}
