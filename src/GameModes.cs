using System;

/// <summary>
/// The game modes.
/// </summary>
[Serializable]
public enum GameModes {
	MainGameMode
}
