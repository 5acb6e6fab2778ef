/*
 * Drives the menu scene through the GameTest helpers and checks the results in PlayerPrefs,
 * Persistance, active GameObjects, UI text and the captured log. Each test builds the scene
 * through Menu, which can set the map pref first, then loads scene 0, steps one frame and returns
 * the view. Later steps call Frames to let timed effects run. Level and Waypoint look up scene
 * objects through Named. State written during one Load is expected to still hold after a second
 * Load in the same test.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The main menu's jobs, each behind the expiry check: load the menu, step a frame, then act.
/// </summary>
public class MenuTests : GameTest {

	/// <summary>
	/// The pref is written before Load so it is already in place when the scene starts, and the one
	/// frame lets start-up code run before the view is looked up.
	/// </summary>
	private static MainmenuView Menu( bool mapShown = false ) {
		if ( mapShown ) PlayerPrefs.SetInt( "map.visible", 1 );
		Load( 0 );
		Frames( 1 );
		return Find<MainmenuView>( );
	}

	private static LevelButton Level( string id ) => Named( id ).GetComponent<LevelButton>( );

	/// <summary>
	/// Reads the Toggle on the child at the given index under the named transition object; the
	/// index is zero-based, so 2 is the third waypoint.
	/// </summary>
	private static bool Waypoint( string transition, int index ) => Named( transition ).transform.GetChild( index ).GetComponent<Toggle>( ).isOn;

	[Fact]
	public void SettingsOpensAndAScreenClosesOnReturn( ) {
		MainmenuView view = Menu( );
		view.OnSettingsClick( );
		Assert.True( view.settingsScreen.activeSelf );
		Assert.Contains( "Sound: click", log.ToString( ) );
		view.OnReturnClick( view.settingsScreen );
		Assert.False( view.settingsScreen.activeSelf );
	}

	[Fact]
	public void LocalPlayShowsTheMapWithTheIntroTheFirstTimeOnly( ) {
		MainmenuView view = Menu( );
		view.OnLocalSavePlayClick( );
		Assert.True( view.mapScreen.activeSelf );
		// After 40 frames only the first waypoint is on and lvl-1 is still locked; 200 more frames
		// reach the third waypoint and unlock lvl-1.
		Frames( 40 );
		Assert.True( Waypoint( "intro", 0 ) );
		Assert.False( Waypoint( "intro", 1 ) );
		Assert.False( Persistance.GetLevelUnlocked( "lvl-1" ) );
		Frames( 200 );
		Assert.True( Waypoint( "intro", 2 ) );
		Assert.True( Persistance.GetLevelUnlocked( "lvl-1" ) );
		Assert.Equal( 0.01f, view.mapScreen.GetComponent<ScrollRect>( ).horizontalNormalizedPosition, 3 );

		// A second load in the same test finds the third waypoint already on, so the intro does
		// not play again.
		view = Menu( );
		view.OnLocalSavePlayClick( );
		Assert.True( Waypoint( "intro", 2 ) );
	}

	[Fact]
	public void TheMapShowsEachLevelsStateAndTheLevelJustCompletedOpensTheNextOnce( ) {
		Persistance.SetLevelUnlocked( "lvl-1", true );
		Persistance.SetLevelStars( "lvl-1", 2 );
		Persistance.SetLevelCompleted( "lvl-1" );
		Menu( true );
		LevelButton level1 = Level( "lvl-1" ), level2 = Level( "lvl-2" );
		Assert.True( level1.completed.activeSelf );
		// stars is zero-based: two stars turn on indexes 0 and 1 and leave index 2 off.
		Assert.True( level1.stars[ 1 ].activeSelf );
		Assert.False( level1.stars[ 2 ].activeSelf );
		Assert.True( level2.locked.activeSelf );
		Assert.False( level2.GetComponent<Button>( ).interactable );

		// After 150 frames lvl-2 opens and plays its animation, the completed marker is cleared to
		// an empty string, and lvl-3 stays locked, so only the next level opens.
		Frames( 150 );
		Assert.True( Persistance.GetLevelUnlocked( "lvl-2" ) );
		Assert.True( level2.GetComponent<Button>( ).interactable );
		Assert.True( level2.GetComponent<Animation>( ).isPlaying );
		Assert.Equal( "", Persistance.GetLevelCompleted( ) );
		Assert.True( Level( "lvl-3" ).locked.activeSelf );
	}

	[Fact]
	public void AnItemLockedLevelOpensOnlyWhenItsItemIsPaid( ) {
		Menu( true );
		LevelButton level3 = Level( "lvl-3" );
		level3.Unlock( );
		Assert.True( level3.itemLocked.activeSelf );
		// Five rubies are too few, so the button stays off and nothing is taken; with 25 the level
		// opens and 5 remain, so opening it cost 20.
		PlayerPrefs.SetInt( "items.ruby", 5 );
		level3.OnUnlockClick( );
		Assert.False( level3.GetComponent<Button>( ).interactable );
		Assert.Equal( 5, PlayerPrefs.GetInt( "items.ruby" ) );

		PlayerPrefs.SetInt( "items.ruby", 25 );
		level3.OnUnlockClick( );
		Assert.True( level3.GetComponent<Button>( ).interactable );
		Assert.False( level3.itemLocked.activeSelf );
		Assert.Equal( 5, PlayerPrefs.GetInt( "items.ruby" ) );
		Assert.True( Persistance.GetLevelUnlocked( "lvl-3" ) );
	}

	[Fact]
	public void ChoosingALevelShowsItsLastFinishThenStartsIt( ) {
		Persistance.SetLevelStars( "lvl-1", 2 );
		PlayerPrefs.SetInt( "lvl-1.score", 17 );
		PlayerPrefs.SetFloat( "lvl-1.time", 75 );
		MainmenuView view = Menu( true );
		Named( "lvl-1" ).GetComponent<Button>( ).onClick.Invoke( );
		Assert.True( view.avatarWindow.activeSelf );
		Assert.Equal( "1", view.levelNumber.text );
		Assert.Equal( "17", view.levelScore.text );
		// 75 seconds are shown as 01:15, one minute and fifteen seconds.
		Assert.Equal( "01:15", view.levelTime.text );
		Assert.True( view.stars[ 1 ].activeSelf );
		Assert.False( view.stars[ 2 ].activeSelf );

		view.SetCharacter( 1 );
		Assert.Equal( 1, Persistance.GetAvatar( ) );
		view.OnAvatarClick( );
		// One frame has to pass before the level load shows in loadedLevelName.
		Frames( 1 );
		Assert.Equal( "lvl-1", Application.loadedLevelName );
	}

	[Fact]
	public void TheMapScrollsSmoothlyToALevel( ) {
		MainmenuView view = Menu( true );
		ScrollRect scroll = view.mapScreen.GetComponent<ScrollRect>( );
		view.mapScreen.GetComponent<Scroll2Object>( ).ScrollTo( Named( "lvl-3" ) );
		Frames( 1 );
		// One frame in, the position is only partway; after 100 frames it settles on (3000 - 960)
		// / 4000 = 0.51 horizontally and 500 / 1080 vertically.
		Assert.InRange( scroll.horizontalNormalizedPosition, 0.05f, 0.5f );
		Frames( 100 );
		Assert.Equal( ( 3000 - 960 ) / 4000f, scroll.horizontalNormalizedPosition );
		Assert.Equal( 500 / 1080f, scroll.verticalNormalizedPosition );
	}

	[Fact]
	public void RubiesBuyIdolsOrOpenTheRubyShop( ) {
		MainmenuView view = Menu( );
		view.OnRubyAddClick( );
		view.OnRubyBuyClick( 30 );
		Assert.False( view.rubyAddWindow.activeSelf );
		Assert.Equal( "30", view.rubyCount.text );
		view.OnIdolAddClick( );
		// Starting from 5 idols, buying 2 gives 7 and takes 20 of the 30 rubies, leaving 10. The
		// second try with 10 rubies fails, keeps 7 idols and opens the ruby window instead.
		view.OnIdolBuyClick( 2 );
		Assert.Equal( "7", view.avatarIdolCount.text );
		Assert.Equal( "10", view.rubyCount.text );
		Assert.False( view.idolAddWindow.activeSelf );

		view.OnIdolAddClick( );
		view.OnIdolBuyClick( 2 );
		Assert.Equal( 7, PlayerPrefs.GetInt( "items.idol" ) );
		Assert.True( view.rubyAddWindow.activeSelf );
	}

	[Fact]
	public void AFreeIdolAsksTheAdPlayerAndGrantsNothing( ) {
		Menu( ).OnFreeIdolClick( );
		Assert.Contains( "An ad would play", log.ToString( ) );
		Assert.Equal( 5, PlayerPrefs.GetInt( "items.idol" ) );
	}

	[Fact]
	public void MuteExitAndDeletingTheLocalSave( ) {
		MainmenuView view = Menu( );
		view.muteToggle.isOn = true;
		view.OnMuteToggle( );
		Assert.Equal( 0, AudioListener.volume );
		view.muteToggle.isOn = false;
		view.OnMuteToggle( );
		Assert.Equal( 1, AudioListener.volume );
		view.OnGuiExitClick( );
		// Two Application.Quit matches in all are expected in the log once the exit click has run.
		Assert.Equal( 2, Regex.Matches( log.ToString( ), "Application.Quit" ).Count );
		view.DeleteLocalSave( );
		Assert.False( PlayerPrefs.HasKey( "items.idol" ) );
	}

	[Fact]
	public void ProgressSavedToTheCloudComesBackWithTheWebLoad( ) {
		MainmenuView view = Menu( );
		Persistance.SetLevelStars( "lvl-1", 2 );
		Persistance.SetLevelUnlocked( "lvl-1", true );
		Persistance.SetLevelUnlocked( "lvl-2", true );
		PlayerPrefs.SetInt( "intro", 1 );
		PlayerPrefs.SetInt( "DeathCounter", 3 );
		view.SaveProgressToIDnet( );
		view.DeleteLocalSave( );

		// Activating the load-save object restores the cloud copy. lvl-2 was unlocked but never
		// given stars, so it reads -1. The object turns itself off after showing the map.
		Named( "load save" ).SetActive( true );
		Assert.Equal( 2, Persistance.GetLevelStars( "lvl-1" ) );
		Assert.Equal( -1, Persistance.GetLevelStars( "lvl-2" ) );
		Assert.True( Persistance.GetLevelUnlocked( "lvl-2" ) );
		Assert.False( Persistance.GetLevelUnlocked( "lvl-3" ) );
		Assert.Equal( 3, PlayerPrefs.GetInt( "DeathCounter" ) );
		Assert.True( view.mapScreen.activeSelf );
		Assert.False( Named( "load save" ).activeSelf );
	}

	[Fact]
	public void LoadSavePresetsAndTheDeathCounter( ) {
		Menu( );
		LoadSave save = Named( "load save" ).GetComponent<LoadSave>( );
		save.CreateSaveFile( );
		Assert.Equal( 3, Persistance.GetLevelStars( "lvl-3" ) );
		Assert.True( Persistance.GetLevelUnlocked( "lvl-2" ) );
		save.OpenAllLevels( );
		Assert.Equal( 3, Persistance.GetLevelStars( "lvl-59" ) );
		// Each call adds one to the counter, so two calls leave it at 2.
		save.DeathCounter( );
		save.DeathCounter( );
		Assert.Equal( 2, PlayerPrefs.GetInt( "DeathCounter" ) );
	}

	[Fact]
	public void GuiSoundPlaysItsClipAndTheLogoLogsAClick( ) {
		// SendMessage reaches OnGuiSound on the view's GameObject, which logs the clip's name as a
		// sound line.
		Menu( ).SendMessage( "OnGuiSound", new AudioClip { name = "tap" } );
		Named( "logo" ).GetComponent<MainMenu>( ).OnMouseDown( );
		Assert.Contains( "Sound: tap", log.ToString( ) );
		Assert.Contains( "Clicked on Logo", log.ToString( ) );
	}
}
