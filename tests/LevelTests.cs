/*
 * Exercises level lvl-1 against the engine stubs, one scenario per test. Each test loads scene 1
 * through Level, advances game time with Frames and acts as the engine or a player would. It calls
 * view click handlers, fires FSM events with FSMUtil.fireEvent, or sends OnTriggerEnter to a named
 * object with the other object's Collider. Assertions read label text, active flags, saved
 * PlayerPrefs, positions and FSM state names. Engine objects and PlayerPrefs are static, so after
 * a reload every reference is fetched again rather than kept from the earlier scene.
 */
using System.IO;
using UnityEngine.UI;
using UnityEngine;
using Xunit;

/// <summary>
/// A level's jobs: load lvl-1, step frames and act as the game would; messages such as
/// OnTriggerEnter stand for the engine's physics.
/// </summary>
public class LevelTests : GameTest {

	private static GameplayView Level( ) {
		Load( 1 );
		return Find<GameplayView>( );
	}

	/// <summary>
	/// This is looked up by tag on each use, and FindGameObjectWithTag skips inactive objects. Once
	/// the player is deactivated this gives null, so tests that reactivate it keep a local
	/// reference first.
	/// </summary>
	private static GameObject Player => GameObject.FindWithTag( "Player" );

	/// <summary>
	/// Named also finds inactive objects. SendMessage reaches every component of that object and
	/// logs an error if none has OnTriggerEnter. The argument is null when the other object has no
	/// Collider.
	/// </summary>
	private static void Enter( string name, GameObject other ) => Named( name ).SendMessage( "OnTriggerEnter", other.GetComponent<Collider>( ) );

	private static string State( GameObject go ) => go.GetComponent<FiniteStateMachine>( ).state;

	[Fact]
	public void TheLevelStartsWithItsClockDebugLineAndPerformanceWarning( ) {
		// Frame times are traced as follows. Load steps 1/60 s, then 40 and 30 more frames at 1/60
		// s reach about 1.18 s at a steady 60 fps. Five frames of 0.05 s (20 fps) add 0.25 s, and
		// one 60 s frame brings the total to about 61.4 s, which is expected to read 01:01.
		GameplayView view = Level( );
		Assert.Same( Find<GameController>( ), GameController.sharedInstance( ) );
		Assert.Equal( "0", view.gameScore.text );
		Assert.Equal( "00:00", view.timeOnScreen.text );
		Text warning = Named( "performance" ).GetComponent<Text>( );
		Frames( 40 );
		Assert.False( warning.enabled );
		Assert.True( warning.color.a < 0.1f );
		Frames( 30 );
		Assert.Equal( "fps: 60.0 scene: lvl-1", view.debugInfo.text );
		Frames( 5, 0.05f );
		Assert.True( warning.color.g < 0.9f );
		Frames( 1, 60 );
		Assert.Equal( "01:01", view.timeOnScreen.text );
	}

	[Fact]
	public void PointsAndTimeReachTheLabelsAndTheStarsFollowStarScores( ) {
		GameplayView view = Level( );
		GameController game = GameController.sharedInstance( );
		// A score of 15 is expected to earn one star and 25 to earn two. The later 60 frames plus
		// the load frame total 61/60 s, which still reads 00:01.
		game.updateScore( 15 );
		Assert.Equal( "15", view.gameScore.text );
		Assert.Equal( 1, game.score.stars );
		GameController.scoreAdd( 10 );
		Assert.Equal( 25, game.playerScore );
		Assert.Equal( 2, game.score.stars );
		Frames( 60 );
		Assert.Equal( "00:01", view.gameTime.text );
	}

	[Fact]
	public void APlayerInTheFinishWinsTheLevel( ) {
		GameplayView view = Level( );
		// 25 points match the two stars and the totals checked below. Load plus 200 frames is
		// about 3.35 s with no victory window yet. By 220 frames, about 3.68 s, the window is
		// shown, which is consistent with a saved time of at least 3.5 s.
		GameController.sharedInstance( ).updateScore( 25 );
		Enter( "finish", Player );
		Assert.False( Named( "player" ).activeSelf );
		Frames( 200 );
		Assert.False( view.victoryWindow.activeSelf );
		Frames( 20 );
		Assert.True( view.victoryWindow.activeSelf );
		Assert.Equal( 2, Persistance.GetLevelStars( "lvl-1" ) );
		Assert.Equal( 25, PlayerPrefs.GetInt( "lvl-1.score" ) );
		Assert.True( PlayerPrefs.GetFloat( "lvl-1.time" ) >= 3.5f );
		Assert.Equal( 25, GameController.sharedInstance( ).totalScore );
		Assert.Equal( "25", view.totalScore.text );
		Assert.Equal( view.gameTime.text, view.timeLabel.text );
	}

	[Fact]
	public void ATotemBlocksTheFinishAndTooFewPlayersReSnapTheTeleports( ) {
		GameplayView view = Level( );
		GameObject player = Player, totem = Named( "totem" );
		// With the totem at x=9 the finish is not expected to take the player. Next, the totem is
		// moved, the finish is made to need 2 players, and the teleport target is moved to x=8
		// before the player reenters the teleport.
		totem.transform.position = new Vector3( 9, 0, 0 );
		Enter( "finish", player );
		Assert.True( player.activeSelf );

		totem.transform.position = new Vector3( 1, 0, -1 );
		Find<FinishSelector>( ).finishList[ 0 ].numberOfPlayersToWin = 2;
		TeleportTile teleport = Named( "teleport" ).GetComponent<TeleportTile>( );
		teleport.target.transform.position = new Vector3( 8, 0, 0 );
		Enter( "finish", player );
		Frames( 220 );
		Assert.False( view.victoryWindow.activeSelf );
		player.SetActive( true );
		Enter( "teleport", player );
		Assert.Equal( 8, player.transform.position.x );
	}

	[Fact]
	public void ADartSendsThePlayerToTheStartOrToTheResurrectCountdown( ) {
		Level( );
		GameObject player = Player;
		// No checkpoint has been entered yet, so the dart is expected to return the player from
		// x=2 to the start at x=0 in Idle.
		player.transform.position = new Vector3( 2, 0, 0 );
		Enter( "dart", player );
		Frames( 1 );
		Assert.Equal( 0, player.transform.position.x );
		Assert.Equal( "Idle", State( player ) );

		// The level is reloaded, so Player is read again instead of using the earlier object. The
		// countdown slider is still expected to move while timeScale is 0. By 190 frames
		// sharedInstance is a different GameController and timeScale is back to 1.
		GameplayView view = Level( );
		GameController game = GameController.sharedInstance( );
		Enter( "checkpoint", Player );
		Enter( "dart", Player );
		Frames( 1 );
		Assert.True( view.resurrectWindow.activeSelf );
		Assert.Equal( 0, Time.timeScale );
		Frames( 120 );
		Assert.InRange( view.resurrectSlider.value, 0.2f, 0.4f );
		Frames( 70 );
		Assert.NotSame( game, GameController.sharedInstance( ) );
		Assert.Equal( 1, Time.timeScale );
	}

	[Fact]
	public void ResurrectingTakesAnIdolAndUndoesBackToTheCheckpoint( ) {
		GameplayView view = Level( );
		GameObject player = Player;
		// Two idols are saved before the checkpoint. The two undo actions recorded after it are
		// expected to run newest first ("second first "). The player is expected to return to the
		// checkpoint at x=3, with one idol left.
		PlayerPrefs.SetInt( "items.idol", 2 );
		Enter( "checkpoint", player );
		string undone = "";
		GameController.checkpointRecord( ( ) => undone += "first " );
		GameController.checkpointRecord( ( ) => undone += "second " );
		player.transform.position = new Vector3( 6, 0, 0 );
		FSMUtil.fireEvent( player, "attack" );
		view.OnResurrectClick( );
		Assert.Equal( 3, player.transform.position.x );
		Assert.Equal( "second first ", undone );
		Assert.Equal( "1", view.idolCount.text );
		Assert.False( view.resurrectWindow.activeSelf );
		Assert.Equal( "Idle", State( player ) );

		// With no idols left, resurrecting is expected to open the idol shop window instead.
		PlayerPrefs.SetInt( "items.idol", 0 );
		Enter( "checkpoint", player );
		FSMUtil.fireEvent( player, "attack" );
		view.OnResurrectClick( );
		Assert.True( view.idolAddWindow.activeSelf );
	}

	[Fact]
	public void ACheckpointIsSetAndItsButtonReplacesRestart( ) {
		GameplayView view = Level( );
		Enter( "checkpoint", Player );
		Assert.Same( Named( "checkpoint" ).GetComponent<Checkpoint>( ), GameController.checkCheckpoint( ) );
		// The checkpoint is set at once, but the button swap is only expected after one more
		// frame.
		Frames( 1 );
		Assert.True( view.checkpointButton.activeSelf );
		Assert.False( view.restrartButton.activeSelf );
	}

	[Fact]
	public void PausePlayRestartNextLevelAndNext( ) {
		GameplayView view = Level( );
		view.OnPauseClick( );
		Assert.Equal( 0, Time.timeScale );
		Assert.True( view.pauseWindow.activeSelf );
		view.OnPlayClick( );
		Assert.Equal( 1, Time.timeScale );
		GameController game = GameController.sharedInstance( );
		// Restart, next level and next each take effect only after stepped frames. Each reload
		// replaces the view, so Find<GameplayView> is called again each time.
		view.OnRestartClick( );
		Frames( 1 );
		Assert.NotSame( game, GameController.sharedInstance( ) );
		Find<GameplayView>( ).LoadNextLevel( );
		Frames( 1 );
		Assert.Equal( "lvl-2", Application.loadedLevelName );
		Find<GameplayView>( ).OnNextClick( );
		Frames( 2 );
		Assert.Equal( "lvl-2", Persistance.GetLevelCompleted( ) );
		Assert.True( Find<MainmenuView>( ).mapScreen.activeSelf );
	}

	[Fact]
	public void MagicObjectsGlowAndAPushedBridgeAppearsWhenUsed( ) {
		Level( );
		GameController game = GameController.sharedInstance( );
		Renderer glow = Named( "bridge glow" ).GetComponent<Renderer>( ), model = Named( "bridge model" ).GetComponent<Renderer>( );
		// The glow and model renderers are expected to swap with isMagicObject. One pushed bridge
		// costs 2, the first useMagic activates it, and a second use is expected to log "Can't use
		// magic" to the captured console.
		game.isMagicObject( true );
		Assert.True( glow.enabled );
		Assert.False( model.enabled );
		game.isMagicObject( false );
		Assert.False( glow.enabled );
		Assert.True( model.enabled );

		GameObject bridge = Named( "bridge" );
		game.pushMagic( bridge );
		Assert.Equal( 2, game.calculateMagicCost( ) );
		game.useMagic( );
		Assert.True( bridge.activeSelf );
		Assert.True( game.isMagicUsed );
		game.useMagic( );
		Assert.Contains( "Can't use magic", log.ToString( ) );
	}

	[Fact]
	public void AHidingPlayerIsSafeFromDarts( ) {
		Level( );
		GameObject player = Player;
		// The hide state is only expected on the next frame. "Sound: hide" is the line
		// AudioSource.PlayClipAtPoint prints in the stub.
		Enter( "hide area", player );
		Assert.Equal( "Idle", State( player ) );
		Frames( 1 );
		Assert.Equal( "Hide", State( player ) );
		Assert.True( Named( "leaves" ).activeSelf );
		Assert.Contains( "Sound: hide", log.ToString( ) );
		Enter( "dart", player );
		Frames( 1 );
		Assert.Equal( "Hide", State( player ) );
	}

	[Fact]
	public void DartsFlyIgnoreLayersStopAtCollisionsAndVanishPastTheirRange( ) {
		Level( );
		IndianBullet dart = Named( "dart" ).GetComponent<IndianBullet>( );
		Frames( 60 );
		// The last argument is a precision of one decimal place, so z only has to round to -1.0
		// after the load frame plus 60.
		Assert.Equal( -1, dart.transform.position.z, 1 );
		Player.layer = 8;
		// 1 << 8 is 256, the bit for layer 8 where the player now is, so the hit is expected to be
		// ignored and leave the dart alive. Load plus 60, 1 and 190 frames total 252, or 4.2 s, by
		// which time the dart is expected to be gone.
		dart.ignoreCollisions = new LayerMask { value = 1 << 8 };
		Enter( "dart", Player );
		Frames( 1 );
		Assert.Equal( "Idle", State( Player ) );
		Assert.True( dart );
		Frames( 190 );
		Assert.False( dart );

		Level( );
		dart = Named( "dart" ).GetComponent<IndianBullet>( );
		// A Collider is added because Enter passes the other object's Collider. Destroy takes
		// effect at the end of a frame, and a destroyed object tests false.
		Named( "key" ).AddComponent<Collider>( );
		Enter( "dart", Named( "key" ) );
		Frames( 2 );
		Assert.False( dart );
	}

	[Fact]
	public void ThePathTakesTheDoorOnlyWithItsKey( ) {
		Level( );
		GameObject player = Player;
		PlayerPathFSM path = player.GetComponent<PlayerPathFSM>( );
		DrawPath draw = player.GetComponent<DrawPath>( );
		Tile t2 = Named( "tile 2" ).GetComponent<Tile>( ), t3 = Named( "tile 3" ).GetComponent<Tile>( ), door = Named( "tile 4" ).GetComponent<Tile>( );
		// Tile 5 is valid but the door is not without a key. Adding the door anyway is expected to
		// stop drawing, set tryDoor and block the door, and removing it is expected to restore
		// drawing with tile 3 current.
		path.startPath( t2 );
		path.addTile( t3 );
		Assert.True( path.validateNextTile( Named( "tile 5" ).GetComponent<Tile>( ) ) );
		Assert.False( path.validateNextTile( door ) );
		path.addTile( door );
		Assert.False( draw.canContinue );
		Assert.True( path.currentState.tryDoor );
		Assert.Equal( "DoorBlocked", State( door.gameObject ) );
		path.removeTile( door );
		Assert.True( draw.canContinue );
		Assert.Same( t3, path.currentState.tile );

		// One key in the backpack, a carried totem and wet ground are expected to let the same
		// path pass the door, with no money items counted.
		player.GetComponent<Backpack>( ).getItemMap( )[ Named( "key" ) ] = 1;
		player.GetComponent<TotemMoving>( ).totem = Named( "totem" );
		path.isWet( true );
		path.startPath( t2 );
		path.addTile( t3 );
		Assert.True( path.validateNextTile( door ) );
		path.addTile( door );
		Assert.True( draw.canContinue );
		Assert.True( path.currentState.wet );
		Assert.True( path.isTotem );
		Assert.Equal( 0, path.currentState.moneyItemCount );
	}

	[Fact]
	public void ARunningPlayerIsTeleportedOnceAndDropsItsTotem( ) {
		Level( );
		GameObject player = Player;
		// The path is filled with tiles 3, 4 and 5 before Run. The teleport is expected to move
		// the running player to x=7, drop the totem and leave it Idle. Reentering the target while
		// Idle is expected to do nothing, but after another Run it is expected to send the player
		// to x=5.
		player.GetComponent<PathManager>( ).path.AddRange( new[] { Named( "tile 3" ).GetComponent<Tile>( ), Named( "tile 4" ).GetComponent<Tile>( ), Named( "tile 5" ).GetComponent<Tile>( ) } );
		player.GetComponent<TotemMoving>( ).totem = Named( "totem" );
		FSMUtil.fireEvent( player, "Run" );
		TeleportTile teleport = Named( "teleport" ).GetComponent<TeleportTile>( );
		Enter( "teleport", player );
		Assert.Equal( 7, player.transform.position.x );
		Assert.Null( player.GetComponent<TotemMoving>( ).totem );
		Assert.Equal( "Idle", State( player ) );
		teleport.target.SendMessage( "OnTriggerEnter", player.GetComponent<Collider>( ) );
		Assert.Equal( 7, player.transform.position.x );

		FSMUtil.fireEvent( player, "Run" );
		teleport.target.SendMessage( "OnTriggerEnter", player.GetComponent<Collider>( ) );
		Assert.Equal( 5, player.transform.position.x );
	}

	[Fact]
	public void DoorTriggersSwitchTheirBehavioursAndADoorTileTakesTheKey( ) {
		Level( );
		AnimateUV water = Named( "water" ).GetComponent<AnimateUV>( );
		// The door trigger events are expected to switch the water's AnimateUV off and on.
		// OnPlayerHasKey is expected to move tile 4's FSM to PlayerHasKey.
		FSMUtil.fireEvent( Named( "door trigger" ), "DoorTriggerExit" );
		Assert.False( water.enabled );
		FSMUtil.fireEvent( Named( "door trigger" ), "DoorTriggerEnter" );
		Assert.True( water.enabled );
		FSMUtil.fireEvent( Named( "tile 4" ), "OnPlayerHasKey" );
		Assert.Equal( "PlayerHasKey", State( Named( "tile 4" ) ) );
	}

	[Fact]
	public void WaterFireGlowCameraPortraitAndMusic( ) {
		GameplayView view = Level( );
		// After the load frame plus 30, the water texture offset x is expected to pass 0.5. The
		// sign's forward is compared field by field with the main camera's.
		Frames( 30 );
		Assert.True( Named( "water" ).GetComponent<Renderer>( ).material.mainTextureOffset.x > 0.5f );
		Assert.Equal( Camera.main.transform.forward, Named( "sign" ).transform.forward );
		Named( "fire" ).GetComponent<FireFXController>( ).isFireEnabled( false );
		Assert.False( Named( "fire" ).GetComponent<Renderer>( ).enabled );
		GlowEffectController glow = Named( "bridge glow" ).GetComponent<GlowEffectController>( );
		// The glow object is destroyed at the end of a frame, so it only tests false after one
		// step.
		glow.deleteObject( );
		Frames( 1 );
		Assert.False( glow );
		Camera.main.transform.position = new Vector3( 0, 0, 0 );
		view.OnCameraHomeClick( );
		Assert.Equal( new Vector3( 4, 10, -8 ), Camera.main.transform.position );
		view.OnPlayerSpawned( Player );
		Assert.Equal( "hero", view.playerPortrait.overrideSprite.name );
		view.TurnOffMusic( );
		Assert.False( view.BackgroundMusic.activeSelf );
	}

	[Fact]
	public void TheLeaderboardOrCollectMoreAndTheShopsInTheLevel( ) {
		GameplayView view = Level( );
		// At score 0 the collect more text is expected. After 30 points the leaderboard is
		// expected to show in its place.
		view.ShowLeaderBoards( );
		Assert.True( view.CollectMoreText.activeSelf );
		GameController.sharedInstance( ).updateScore( 30 );
		view.ShowLeaderBoards( );
		Assert.True( view.LeaderboardsPanel.activeSelf );
		Assert.False( view.CollectMoreText.activeSelf );

		view.OnRubyAddClick( );
		// Buying 30 rubies and then one idol is expected to leave 20 rubies and one idol. A
		// purchase of 3 idols is then expected to open the ruby shop instead.
		view.OnRubyBuyClick( 30 );
		Assert.Equal( "30", view.rubyCount.text );
		view.OnIdolAddClick( );
		view.OnIdolBuyClick( 1 );
		Assert.Equal( "20", view.rubyCount.text );
		Assert.Equal( "1", view.idolCount.text );
		view.OnIdolBuyClick( 3 );
		Assert.True( view.rubyAddWindow.activeSelf );
	}

	[Fact]
	public void PausingOrLeavingTheLevelSavesThePrefs( ) {
		GameplayView view = Level( );
		File.Delete( PlayerPrefs.path );
		// The message is sent without an argument, so the handler gets null. Deleting the file
		// first shows that a save happened.
		GameController.sharedInstance( ).SendMessage( "OnApplicationPause" );
		Assert.True( File.Exists( PlayerPrefs.path ) );
		File.Delete( PlayerPrefs.path );
		// The map click is expected to save the prefs and show the main menu's map screen within
		// two frames.
		view.OnMapClick( );
		Frames( 2 );
		Assert.True( File.Exists( PlayerPrefs.path ) );
		Assert.True( Find<MainmenuView>( ).mapScreen.activeSelf );
	}
}
