using System;
using UnityEngine;

/// <summary>
/// TreasureBar. The scenes place it; no member of it is called.
/// </summary>
[Serializable]
public class TreasureBar : MonoBehaviour {
}
