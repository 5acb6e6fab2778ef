using System;
using UnityEngine;

/// <summary>
/// ChestGame. The scenes place it; no member of it is called.
/// </summary>
[Serializable]
public class ChestGame : MonoBehaviour {
}
