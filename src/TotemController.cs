using System;
using UnityEngine;

/// <summary>
/// TotemController. The scenes place it; no member of it is called.
/// </summary>
[Serializable]
public class TotemController : MonoBehaviour {
}
