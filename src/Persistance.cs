using System;
using UnityEngine;

/// <summary>
/// Persistance. The player's progress in the prefs: levels (keys "lvl-N" plus a key suffix), items,
/// avatar, and its copy in the cloud save.
/// </summary>
public static class Persistance {

	public const string LevelStarsKey = ".stars";
	public const string LevelUnlockedKey = ".unlocked";
	public static int numberOfLevels = 60;
	/// <summary>
	/// How many values the running load has read.
	/// </summary>
	public static int loadCount;
	public static bool SaveLoaded;

	public static bool GetLevelUnlocked ( string id ) {
		return PlayerPrefs.GetInt( id + LevelUnlockedKey ) == 1;
	}

	public static void SetLevelUnlocked ( string id, bool unlocked ) {
		PlayerPrefs.SetInt( id + LevelUnlockedKey, unlocked ? 1 : 0 );
	}
	/// <summary>
	/// The stars of the level, -1 when it was never completed.
	/// </summary>
	public static int GetLevelStars ( string id ) {
		return PlayerPrefs.GetInt( id + LevelStarsKey, -1 );
	}

	public static void SetLevelStars ( string id, int stars ) {
		PlayerPrefs.SetInt( id + LevelStarsKey, stars );
	}
	/// <summary>
	/// Remembers the level just finished, so the map plays its way on once.
	/// </summary>
	public static void SetLevelCompleted ( string id ) {
		PlayerPrefs.SetString( "level.completed", id );
	}

	public static string GetLevelCompleted ( ) {
		return PlayerPrefs.GetString( "level.completed" );
	}

	public static void ClearLevelCompleted ( ) {
		PlayerPrefs.DeleteKey( "level.completed" );
	}
	/// <summary>
	/// Takes that many of the item when there are enough; else takes nothing.
	/// </summary>
	public static bool TryRemoveItem ( string item, int amount ) {
		int has = PlayerPrefs.GetInt( "items." + item );
		if ( has < amount )
			return false;
		PlayerPrefs.SetInt( "items." + item, has - amount );
		return true;
	}

	public static int GetAvatar ( ) {
		return PlayerPrefs.GetInt( "avatar" );
	}

	public static void SetAvatar ( int id ) {
		PlayerPrefs.SetInt( "avatar", id );
	}
	/// <summary>
	/// All progress gone.
	/// </summary>
	public static void Clear ( ) {
		PlayerPrefs.DeleteAll( );
	}
	/// <summary>
	/// Saves the data of the levels to the cloud save. Basically is one big string with the saved values of levels.
	/// </summary>
	public static void SaveLevels ( ) {
		string StringToSaveStars = null;
		string StringToSaveUnlocked = null;
		// Covers levels 1 to 59; a level never completed is saved with -1 stars.
		for ( int i = 1; i < numberOfLevels; i++ ) {
			StringToSaveStars = StringToSaveStars + PlayerPrefs.GetInt( "lvl-" + i + Persistance.LevelStarsKey, -1 )
				+ " ";
			
			StringToSaveUnlocked = StringToSaveUnlocked + PlayerPrefs.GetInt( "lvl-" + i + Persistance.LevelUnlockedKey, 0 )
				+ " ";
		}
		CloudSave.Set( "LevelsStars", StringToSaveStars );
		CloudSave.Set( "UnlockedLevels", StringToSaveUnlocked );
		CloudSave.Set( "intro", PlayerPrefs.GetInt( "intro" ).ToString( ) );
		CloudSave.Set( "DeathCounter", PlayerPrefs.GetInt( "DeathCounter" ).ToString( ) );
	}
}
