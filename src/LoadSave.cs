using System;
using UnityEngine;

/// <summary>
/// Loads the save state / level data on application start. This is used for world status and stars data. Also, the mainmenu panel to load the proper menu screen.
/// </summary>
[Serializable]
public class LoadSave : MonoBehaviour{
	
	public MainmenuView menu;
	
	public LoadSave ( ) {
	}
	/// <summary>
	/// Deactivates the object when it awakes.
	/// </summary>
    public virtual void Awake ( ) {
		// Stays inactive until something enables it, which triggers the load.
		gameObject.SetActive( false );

	}
	/// <summary>
	/// Raises the enable event.
	/// </summary>
	public virtual void OnEnable ( ) {
		LoadLevels( );
	}
	/// <summary>
	/// Loads the levels.
	/// </summary>
	public virtual void LoadLevels ( ) {
		// LoadCounter opens the map after four loads, matching the four calls below.
		Persistance.loadCount = 0;
		LoadString( "intro" );
		LoadCombinedString( "LevelsStars", Persistance.LevelStarsKey );
		LoadCombinedString( "UnlockedLevels", Persistance.LevelUnlockedKey );
		LoadString( "DeathCounter" );
	}
	/// <summary>
	/// Saves the data of the levels to the cloud save.
	/// </summary>
	public virtual void SaveLevels ( ) {
		Persistance.SaveLevels( );
	}
	/// <summary>
	/// Opens all levels at stars 3, for testing purposes only.
	/// </summary>
    public virtual void OpenAllLevels ( ) {
		// Starts at level 1, so the last level set is numberOfLevels minus one.
		for ( int i = 1; i < Persistance.numberOfLevels; i++ ) {
			PlayerPrefs.SetInt( "lvl-" + i + Persistance.LevelUnlockedKey, 1 );
			PlayerPrefs.SetInt( "lvl-" + i + Persistance.LevelStarsKey, 3 );
		}
	}
	/// <summary>
	/// Deaths the counter for analytics, and for trophies.
	/// </summary>
	public virtual void DeathCounter ( ) {
		
		int tempCounter = PlayerPrefs.GetInt("DeathCounter");
		
		tempCounter++;
		PlayerPrefs.SetInt("DeathCounter", tempCounter);
		Debug.Log("DeathCounter " + tempCounter);
		
	}
	/// <summary>
	/// Loads the string or a default string or empty.
	/// </summary>
	/// <param name='StringToLoad'>
	/// String to load.
	/// </param>
	/// <param name='StringKey'>
	/// String key.
	/// </param>
	public virtual void LoadCombinedString ( string StringToLoad, string StringKey ) {
		// One value a level, from lvl-1 on; a value missing from the cloud leaves the local one.
		string combined = CloudSave.Get( StringToLoad );
		if ( combined != null ) {
			string[] states = combined.Split( new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries );
			for ( int i = 0; i < states.Length; i++ )
				PlayerPrefs.SetInt( "lvl-" + ( i + 1 ) + StringKey, int.Parse( states[ i ] ) );
		}
		LoadCounter( );
	}
	/// <summary>
	/// Loads the string.
	/// </summary>
	/// <param name='StringToLoad'>
	/// String to load.
	/// </param>
	public virtual void LoadString ( string StringToLoad ) {
		string value = CloudSave.Get( StringToLoad );
		if ( value != null )
			PlayerPrefs.SetInt( StringToLoad, int.Parse( value ) );
		LoadCounter( );
	}
	
	private void LoadCounter ( ) {
		Persistance.loadCount = Persistance.loadCount + 1;
		// Must equal the number of load calls in LoadLevels.
		if ( Persistance.loadCount == 4 )
			OpenMap( );
	}
	/// <summary>
	/// Opens the map.
	/// </summary>
	public virtual void OpenMap ( ) {
		menu.ShowMap( );
		gameObject.SetActive( false );
	}
	/// <summary>
	/// Creates the save file with prefs presets.
	/// </summary>
	public virtual void CreateSaveFile ( ) {
		// Unlocks levels 1 to 3 with preset star counts and marks the intro as seen.
		PlayerPrefs.SetInt( "lvl-1.unlocked", 1 );
		PlayerPrefs.SetInt( "lvl-2.unlocked", 1 );
		PlayerPrefs.SetInt( "lvl-3.unlocked", 1 );
		PlayerPrefs.SetInt( "lvl-1.stars", 1 );
		PlayerPrefs.SetInt( "lvl-2.stars", 0 );
		PlayerPrefs.SetInt( "lvl-3.stars", 3 );
		PlayerPrefs.SetInt( "intro", 1 );
	}
}
