using System;
using UnityEngine;

/// <summary>
/// Face camera.
/// </summary>
[Serializable]
public class FaceCamera : MonoBehaviour {
    
	public FaceCamera( ) {
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	public virtual void Start () {
	
		// Aligned once at start; camera moves after this are not followed.
		transform.forward = Camera.main.transform.forward;
	}
	
}
