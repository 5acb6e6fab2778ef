using System;
using UnityEngine;
/// <summary>
/// MainMenu logo, starting scene.
/// </summary>
[Serializable]
public class MainMenu : MonoBehaviour{
	
	public MainMenu ( ) {
		
	}

	public virtual void OnMouseDown() {
		Debug.Log("Clicked on Logo");
	}
}
