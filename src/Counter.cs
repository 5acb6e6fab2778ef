using System;
using UnityEngine;

/// <summary>
/// Counter. The scenes place it; no member of it is called.
/// </summary>
[Serializable]
public class Counter : MonoBehaviour {
}
