using System;
using UnityEngine;

/// <summary>
/// Totem moving. The totem the player carries, if any.
/// </summary>
[Serializable]
public class TotemMoving : MonoBehaviour {

	public GameObject totem;
}
