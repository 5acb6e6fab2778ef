/*
 * Builds the game's scenes in code for the host's engine. Register fills Engine.scenes with the
 * menu at index 0 and three level entries, and the engine runs an entry's builder when it loads
 * that scene. Each builder creates an inactive root, hangs the UI, board and behaviours under it
 * through Obj and Add, wires their fields to one another, and only then switches the root on. All
 * three level entries use the same Level builder, so the levels differ only in the scene name,
 * which Engine puts in Application.loadedLevelName and ScoreController.Commit uses in its keys.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes, built in code as the engine would load them: the menu (index 0) and the
/// levels. Art is left blank.
/// </summary>
public static class Scenes {

	/// <summary>
	/// Clearing first means a second call still leaves four entries, not eight. Position matters:
	/// Engine.Run(0) and LoadLevel(int) pick by index, so "menu" must stay first. The method groups
	/// Menu and Level resolve to the parameterless overloads, because Action takes no arguments.
	/// </summary>
	public static void Register ( ) {
		Engine.scenes.Clear( );
		Engine.scenes.Add( ( "menu", Menu ) );
		Engine.scenes.Add( ( "lvl-1", Level ) );
		Engine.scenes.Add( ( "lvl-2", Level ) );
		Engine.scenes.Add( ( "lvl-3", Level ) );
	}
	/// <summary>
	/// The menu: main and settings screens, the shops, the avatar window and the level map.
	/// </summary>
	public static void Menu ( ) {
		// The root stays inactive until the last line, so the components under it are woken only
		// after every field below has been set.
		GameObject root = Obj( "menu", null, false );
		MainmenuView view = root.AddComponent<MainmenuView>( );
		view.playClickAudio = Clip( "click" );
		view.mainScreen = Obj( "main", root );
		Add<MainMenu>( "logo", view.mainScreen );
		view.settingsScreen = Obj( "settings", root, false );
		view.muteToggle = Add<Toggle>( "mute", view.settingsScreen );
		view.debugWindow = Obj( "debug", root );
		view.adPlayer = Add<AdPlayer>( "ad player", root ).gameObject;
		view.rubyAddWindow = Obj( "ruby shop", root, false );
		view.idolAddWindow = Obj( "idol shop", root, false );
		view.rubyCount = Add<Text>( "rubies", root );
		view.idolCount = Add<Text>( "idols", root );
		view.avatarWindow = Obj( "avatar", root, false );
		view.avatarIdolCount = Add<Text>( "idols", view.avatarWindow );
		view.levelNumber = Add<Text>( "level", view.avatarWindow );
		view.levelScore = Add<Text>( "score", view.avatarWindow );
		view.levelTime = Add<Text>( "time", view.avatarWindow );
		view.laraButton = Add<Animator>( "lara", view.avatarWindow );
		view.larsButton = Add<Animator>( "lars", view.avatarWindow );
		view.stars = new[] { Obj( "star", view.avatarWindow ), Obj( "star", view.avatarWindow ), Obj( "star", view.avatarWindow ) };

		view.mapScreen = Obj( "map", root, false );
		ScrollRect scroll = view.mapScreen.AddComponent<ScrollRect>( );
		view.mapScreen.AddComponent<Scroll2Object>( ).scrollRect = scroll;
		scroll.content = Add<RectTransform>( "content", view.mapScreen );
		// The content is 4000 wide because the private Level helper places buttons at x = 1000 ×
		// index, giving 1000, 2000 and 3000 for levels 1 to 3.
		scroll.content.rect = new Rect( 0, 0, 4000, 1080 );
		// The buttons are built last to first because each transition needs its next level to
		// exist already. This gives the chain intro → lvl-1 → lvl-2 → lvl-3, and lvl-3 gets an
		// empty transitions array.
		LevelButton level3 = Level( "lvl-3", scroll.content.gameObject, 3 );
		LevelButton level2 = Level( "lvl-2", scroll.content.gameObject, 2, Transition( "lvl-2 to lvl-3", scroll.content.gameObject, level3 ) );
		LevelButton level1 = Level( "lvl-1", scroll.content.gameObject, 1, Transition( "lvl-1 to lvl-2", scroll.content.gameObject, level2 ) );
		// Only lvl-3 carries an item requirement.
		level3.unlockItem = "ruby";
		level3.unlockAmount = 20;
		LevelTransition intro = Transition( "intro", scroll.content.gameObject, level1 );
		view.startCutscene = intro.gameObject.AddComponent<Button>( );
		// Clicking the start cutscene button runs the intro transition's Unlock, which leads to
		// lvl-1.
		view.startCutscene.onClick.AddListener( intro.Unlock );

		Add<LoadSave>( "load save", root ).menu = view;
		root.SetActive( true );
	}
	/// <summary>
	/// A level: the camera, the HUD, the game controller, the player and a row of tiles with the
	/// level's pieces on and beside it.
	/// </summary>
	public static void Level ( ) {
		GameObject root = Obj( "level", null, false );
		GameObject camera = Obj( "camera", root, true, new Vector3( 4, 10, -8 ) );
		camera.tag = "MainCamera";
		// This unit vector (0.64 + 0.36 = 1) tilts the camera down over the row of tiles.
		camera.transform.forward = new Vector3( 0, -0.8f, 0.6f );
		camera.AddComponent<Camera>( );
		// CameraHome.Awake records the pose that is current when it wakes. The position and
		// forward are set before it, and the root wakes later, so home is this exact pose.
		camera.AddComponent<CameraHome>( );

		GameObject hud = Obj( "hud", root );
		GameplayView view = hud.AddComponent<GameplayView>( );
		view.controller = hud.AddComponent<GameplayController>( );
		view.playerPortrait = Add<Image>( "portrait", hud );
		view.muteToggle = Add<Toggle>( "mute", hud );
		view.rubyCount = Add<Text>( "rubies", hud );
		view.idolCount = Add<Text>( "idols", hud );
		view.timeOnScreen = Add<Text>( "clock", hud );
		view.debugInfo = Add<Text>( "debug", hud );
		view.gameScore = Add<Text>( "score", hud );
		view.gameTime = Add<Text>( "time", hud );
		view.restrartButton = Obj( "restart button", hud );
		view.checkpointButton = Obj( "checkpoint button", hud, false );
		view.rubyAddWindow = Obj( "ruby shop", hud, false );
		view.idolAddWindow = Obj( "idol shop", hud, false );
		view.pauseWindow = Obj( "pause", hud, false );
		view.victoryWindow = Obj( "victory", hud, false );
		view.totalScore = Add<Text>( "score", view.victoryWindow );
		view.timeLabel = Add<Text>( "time", view.victoryWindow );
		view.LeaderboardsPanel = Obj( "leaderboards", view.victoryWindow, false );
		view.CollectMoreText = Obj( "collect more", view.victoryWindow, false );
		view.resurrectWindow = Obj( "resurrect", hud, false );
		view.resurrectSlider = Add<Slider>( "countdown", view.resurrectWindow );
		view.resurrectImage = Add<Image>( "countdown", view.resurrectWindow );
		view.resurrectTimer = Add<Text>( "countdown", view.resurrectWindow );
		view.BackgroundMusic = Obj( "music", root );
		Add<Text>( "performance", hud ).gameObject.AddComponent<PerformanceWarning>( );

		GameObject game = Obj( "game", root );
		game.tag = "GameController";
		ScoreController score = game.AddComponent<ScoreController>( );
		// ScoreController.stars counts the thresholds reached. For example, 25 points reaches 10
		// and 20 for 2 stars, and 30 points gives all 3.
		score.starScores = new float[] { 10, 20, 30 };
		score.levelScore = 30;
		// These are the same Text objects the HUD view holds, so ScoreController's writes show on
		// the HUD.
		score.scoreLabel = view.gameScore;
		score.timeLabel = view.gameTime;
		game.AddComponent<GameController>( ).score = score;

		// tiles 0 to 9 along x: start 0, key 2, checkpoint 3, door 4, teleports 5 and 7, finish 9
		Tile[] tiles = new Tile[ 10 ];
		// Tile i sits at x = i, so the positions given to the pieces below pick their tiles.
		for ( int i = 0; i < tiles.Length; i++ )
			tiles[ i ] = Add<Tile>( "tile " + i, root, true, new Vector3( i, 0, 0 ) );
		// The string names the factory component added two lines down. DoorFactory fires its door
		// events to the state machines on its own object, tile 4.
		tiles[ 4 ].currentFactory = "DoorFactory";
		tiles[ 4 ].gameObject.AddComponent<TileFSM>( );
		// The key is placed at x = 2, on tile 2. DoorFactory opens only for a state that holds
		// this object.
		tiles[ 4 ].gameObject.AddComponent<DoorFactory>( ).key = Obj( "key", root, true, new Vector3( 2, 0, 0 ) );
		// With no position given, the start lies at the origin, on tile 0, where the player also
		// begins.
		Obj( "start", root ).tag = "Respawn";

		GameObject player = Obj( "player", root );
		// Checkpoint.OnTriggerEnter tests this tag. TeleportTile tests for TeleportableObject, and
		// FinishTile tests for Player.
		player.tag = "Player";
		player.AddComponent<MainPlayerFSM>( );
		player.AddComponent<Player>( ).currentTile = tiles[ 0 ];
		player.AddComponent<PlayerPathFSM>( );
		player.AddComponent<Backpack>( );
		player.AddComponent<TotemMoving>( );
		player.AddComponent<DrawPath>( );
		player.AddComponent<PathManager>( );
		player.AddComponent<TeleportableObject>( );
		player.AddComponent<CharacterTexture>( ).sprite = new Sprite { name = "hero" };
		// Those trigger callbacks receive the player's Collider.
		player.AddComponent<Collider>( );

		Add<Checkpoint>( "checkpoint", root, true, new Vector3( 3, 0, 0 ) );
		FinishSelector finish = Add<FinishSelector>( "finish", root, true, new Vector3( 9, 0, 0.2f ) );
		finish.finishList = new[] { Add<FinishTile>( "place", finish.gameObject ) };
		TeleportTile teleport = Add<TeleportTile>( "teleport", root, true, new Vector3( 5, 0, 0 ) );
		// The pair points at each other. Each TeleportTile finds its tile in Start as the nearest
		// one: x = 5 gives tile 5 and x = 7 gives tile 7. Entering either one sends the object to
		// the other's tile.
		teleport.target = Add<TeleportTile>( "teleport", root, true, new Vector3( 7, 0, 0 ) );
		teleport.target.target = teleport;
		HideArea hide = Add<HideArea>( "hide area", root, true, new Vector3( 1, 0, 1 ) );
		hide.hideAudio = new[] { Clip( "hide" ) };
		// The leaves start hidden.
		hide.hideEffects = new[] { Obj( "leaves", hide.gameObject, false ) };
		IndianBullet dart = Add<IndianBullet>( "dart", root, true, new Vector3( 0, 0, -2 ) );
		dart.destroyOnHit = true;
		dart.destroyOnCollision = true;
		Add<TotemController>( "totem", root, true, new Vector3( 1, 0, -1 ) );

		// The bridge starts hidden; MagicObject.UseMagic(true) shows it and UseMagic(false) hides
		// it again.
		Obj( "bridge", root, false, new Vector3( 6, 0, 1 ) ).AddComponent<MagicObject>( ).cost = 2;
		GlowEffectController glow = Add<GlowEffectController>( "bridge glow", root, true, new Vector3( 6, 0, 1 ) );
		// The glow object's own renderer is off, and the visible part is the separate bridge
		// model.
		glow.gameObject.AddComponent<Renderer>( ).enabled = false;
		glow.someModel = Obj( "bridge model", root );
		glow.someModel.AddComponent<Renderer>( );

		Add<FireFXController>( "fire", root ).gameObject.AddComponent<Renderer>( );
		AnimateUV water = Add<AnimateUV>( "water", root );
		water.gameObject.AddComponent<Renderer>( );
		Add<TriggerFSM>( "door trigger", root ).relatedBehaviours = new MonoBehaviour[] { water };
		Add<FaceCamera>( "sign", root );

		root.SetActive( true );
		// This runs after the root is switched on. The glow object, not the bridge, is the one
		// registered as the magic object.
		GameController.sharedInstance( ).RegisterMagicObject( glow.gameObject );
	}

	/// <summary>
	/// The id serves as the object name and as LevelButton.id. It matches the scene names in
	/// Register and the "lvl-N" keys Persistance reads.
	/// </summary>
	private static LevelButton Level ( string id, GameObject parent, int index, params LevelTransition[] transitions ) {
		LevelButton level = Add<LevelButton>( id, parent );
		level.id = id;
		level.transitions = transitions;
		level.gameObject.AddComponent<RectTransform>( ).anchoredPosition = new Vector2( 1000 * index, 500 );
		level.activeMotion = new AnimationClip { name = "active" };
		level.unlockAudio = Clip( "unlock" );
		level.locked = Obj( "locked", level.gameObject );
		level.itemLocked = Obj( "item locked", level.gameObject );
		level.completed = Obj( "completed", level.gameObject );
		level.stars = new[] { Obj( "star", level.gameObject ), Obj( "star", level.gameObject ), Obj( "star", level.gameObject ) };
		Button button = level.gameObject.AddComponent<Button>( );
		button.targetGraphic = level.gameObject.AddComponent<Image>( );
		button.onClick.AddListener( level.OnPlayClick );
		return level;
	}

	private static LevelTransition Transition ( string name, GameObject parent, LevelButton next ) {
		LevelTransition transition = Add<LevelTransition>( name, parent );
		transition.nextLevel = next;
		transition.waypointDelay = 0.5f;
		transition.waypointAudio = Clip( "waypoint" );
		for ( int i = 0; i < 3; i++ )
			Add<Toggle>( "waypoint", transition.gameObject );
		return transition;
	}

	/// <summary>
	/// The object is activated or deactivated before it is parented. A null parent leaves it at the
	/// top level.
	/// </summary>
	private static GameObject Obj ( string name, GameObject parent, bool active = true, Vector3 position = default ) {
		GameObject go = new GameObject( name );
		go.SetActive( active );
		go.transform.position = position;
		if ( parent ) go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// This is a shortcut for a fresh named object holding one new component. The component is
	/// returned, and its gameObject reaches the object.
	/// </summary>
	private static T Add<T> ( string name, GameObject parent, bool active = true, Vector3 position = default ) where T : Component, new( ) {
		return Obj( name, parent, active, position ).AddComponent<T>( );
	}

	/// <summary>
	/// The clip carries only a name and no sound data.
	/// </summary>
	private static AudioClip Clip ( string name ) {
		return new AudioClip { name = name };
	}
}
