using System;
using UnityEngine;

/// <summary>
/// Camera home. Puts the camera back where it started when told OnCameraHome.
/// </summary>
[Serializable]
public class CameraHome : MonoBehaviour {

	private Vector3 mHome;
	private Quaternion mHomeRotation;

	public virtual void Awake ( ) {
		mHome = transform.position;
		mHomeRotation = transform.rotation;
	}

	public virtual void OnCameraHome ( ) {
		transform.position = mHome;
		transform.rotation = mHomeRotation;
	}
}
