using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Magic glow. Tells magic objects to glow or to stop.
/// </summary>
public static class MagicGlow {
	/// <summary>
	/// Broadcasts activateGlowEffect (status true) or deactivateGlowEffect to each object.
	/// </summary>
	public static void SendAll ( Component sender, List<GameObject> objects, bool status ) {
		foreach ( GameObject magicObject in objects )
			magicObject.BroadcastMessage( status ? "activateGlowEffect" : "deactivateGlowEffect", SendMessageOptions.DontRequireReceiver );
	}
}
