using System;
using UnityEngine;

/// <summary>
/// Character texture. The hero's portrait.
/// </summary>
[Serializable]
public class CharacterTexture : MonoBehaviour {

	public Sprite sprite;
}
