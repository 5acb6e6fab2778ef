using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Game controller. Controls every aspect of it, Instance initialization, level data, Fast magic objects, menu requests, etc....
/// </summary>
[Serializable]
public class GameController : CommonBehaviour {
    
	/// <summary>
	/// Points at the last GameController to wake; OnDestroy clears it only if it still points at
	/// this one.
	/// </summary>
	[NonSerialized]
	private static GameController msSharedInstance;
	private bool mIsMagicItemActivated;
	private GameObject[] mBridge;
	private List<GameObject> mMagicObjectList;
	private float mGameTime;
	public bool isMagicUsed;
	/// <summary>
	/// The main game mode
	/// </summary>
	public GameModes gameMode;
    public ScoreController score;
	// temporary save flags
	private float startTime;
    private bool isNonFinished;
	private int mCurPictureIndex;
	private int mCurMessageIndex;
    // Data views
    private GameplayView view;
    private Stack<MagicObject> magicStack;
    private CheckpointService checkpointService;
    public GameController( ) {
		gameMode = GameModes.MainGameMode;
		mMagicObjectList = new List<GameObject>( );
        magicStack = new Stack<MagicObject>();
        checkpointService = new CheckpointService();
    }

	/// <summary>
	/// Awake this instance.
	/// </summary>
	public override void Awake ( ) {
        // Set in Awake so other scripts' Start can reach it through sharedInstance.
        msSharedInstance = this;
		isMagicUsed = false;
        
        view = (GameplayView)FindObjectOfType(typeof(GameplayView));

        // set the time
        startTime = Time.time;

        // Score must be assigned in the inspector before Awake runs.
        score.Begin();
	}
	/// <summary>
	/// Raises the destroy event.
	/// </summary>
	public override void OnDestroy() { 
        // Guards against an older instance being destroyed after a newer one has already taken its
        // place.
        if (msSharedInstance == this)
        {
            isMagicUsed = false;
            msSharedInstance = null;
            // Flushes PlayerPrefs when the level is torn down so progress survives a quit.
            PlayerPrefs.Save();
        }
	}
    /// <summary>
    /// Raises the application pause event.
    /// </summary>
    public override void OnApplicationPause() {
        // Also flushes on pause, since a mobile app may be killed while it is paused.
        PlayerPrefs.Save();
    }
	/// <summary>
	/// Returns the shared instance.
	/// </summary>
	/// <returns>
	/// The shared instance.
	/// </returns>
	public static GameController sharedInstance ( ) {

		return msSharedInstance;
	}
    /// <summary>
    /// Updates the score.
    /// </summary>
    /// <param name='amount'>
    /// Amount.
    /// </param>
    public override void updateScore(int amount) {
        score.AddScore(amount);
    }
    /// <summary>
    /// Increases the score.
    /// </summary>
    /// <param name='amount'>
    /// Amount.
    /// </param>
	public static void scoreAdd ( int amount ) {
		// Throws if no GameController has woken yet.
		sharedInstance( ).score.AddScore(amount);
	}
    /// <summary>
    /// Gets the star scores for a particular star index.
    /// </summary>
    /// <returns>
    /// The star scores.
    /// </returns>
    /// <param name='star'>
    /// Star.
    /// </param>
    public static float starScores(int star)
    {
        // The star index must be within the bounds of starScores.
        return msSharedInstance.score.starScores[star];
    }
    /// <summary>
    /// Resurrect the specified player at the last checkpoint if available and if there is enouth idol charges.
    /// </summary>
    /// <param name='player'>
    /// Player.
    /// </param>
    public override bool resurrect(GameObject player) {
        MainPlayerFSM playerFSM = player.GetComponent<MainPlayerFSM>();
        int cost = PlayerPrefs.GetInt("items.idol");
        // Needs at least one idol and a recorded checkpoint.
        bool result = (cost > 0 ) && checkpointService.checkpoint != null;
        if ( result ) {
            player.transform.position = checkpointService.checkpoint.transform.position;
            player.transform.rotation = checkpointService.checkpoint.transform.rotation;
            // The checkpoint is cleared once it has been used.
            checkpointService.Reset();
            FSMUtil.fireEvent(player, "Ressurect");
            
            // Resurrecting takes one idol.
            PlayerPrefs.SetInt("items.idol", cost - 1);
        }
        return result;
    }
    /// <summary>
    /// Respawn the player in the start point with the starting configurations
    /// </summary>
    public override void respawn()
    {
        GameObject spawn = GameObject.FindGameObjectWithTag("Respawn");
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        // Without a Respawn-tagged object this does nothing.
        if (spawn)
        {
            checkpointService.Reset();

            player.transform.position = spawn.transform.position;
            player.transform.rotation = spawn.transform.rotation;
            FSMUtil.fireEvent(player, "Ressurect");
        }
    }
    /// <summary>
    /// Pushs the magic.
    /// </summary>
    /// <param name='target'>
    /// Target.
    /// </param>
    public override void pushMagic(GameObject target)
    {
        magicStack.Push(target.GetComponent<MagicObject>());
    }
    /// <summary>
    /// Uses the magic.
    /// </summary>
    public override void useMagic ( ) {
        
        // The last pushed magic object is used first.
        if (magicStack.Count > 0)
            magicStack.Pop().UseMagic( true );
        else Debug.LogError( "Can't use magic, no objects in stack!" );
	}
    /// <summary>
    /// Calculates the cost of the magic item at the top of the stack.
    /// </summary>
    /// <returns>
    /// The magic cost.
    /// </returns>
    public override int calculateMagicCost()
    {
        if (magicStack.Count > 0)
            return magicStack.Peek().CalculateCost();
        // Returns zero when the stack is empty.
        return 0;
    }
    public override void Update () {
        score.AddTime(Time.deltaTime);
	}
	/// <summary>
	/// Gets or sets a value indicating whether this instance is magic item activated.
	/// </summary>
	/// <value>
	/// <c>true</c> if this instance is magic item activated; otherwise, <c>false</c>.
	/// </value>
	public override bool isMagicItemActivated {
		get {
			return this.mIsMagicItemActivated;
		}
		set {
			this.mIsMagicItemActivated = value;
		}
	}
	/// <summary>
	/// Gets or sets the game mode.
	/// </summary>
	/// <value>
	/// <c>true</c> if the game is in the main game mode; otherwise, <c>false</c>.
	/// </value>
	public override bool isMainGameMode {
		get {
            return gameMode == GameModes.MainGameMode;
		}
		set {
			// Setting false is ignored; only true changes the mode.
			if( value )
				this.gameMode = GameModes.MainGameMode;
		}
	}
    /// <summary>
    /// When the player lost, its reset or moved back to the beggining.
    /// In the Main Game Mode the death screen is shown if there is a checkpoint, otherwise the player respawns;
    /// other modes go to the victory screen.
    /// </summary>
	public override void loseLevel ( ) {
        
        // In the main mode, the death screen appears only if a checkpoint exists; otherwise the
        // player goes straight back to the start.
        if (isMainGameMode)
            if (checkpointService.checkpoint)
                view.OnPlayerDeath();
            else respawn();
        else view.OnVictory();

        isNonFinished = true;
	}
	/// <summary>
    /// Finishs the game and add the score to the total score
	/// </summary>
	public override void winLevel(){
        // Stars are stored under the current scene name before the score is committed.
        Persistance.SetLevelStars(Application.loadedLevelName, score.stars);
        score.Commit();
        view.OnVictory();
        isNonFinished = true;
	}
	/// <summary>
	/// Gets the magic object list.
	/// </summary>
	/// <value>
	/// The magic object list.
	/// </value>
	public override List<GameObject> magicObjectList {
		get {
			return mMagicObjectList;
		}
	}
	public override void RegisterMagicObject ( GameObject magicObject ) {
		mMagicObjectList.Add( magicObject );
	}
	/// <summary>
	/// Is the magic item. Tell all the bridges to glow when magic item is near.
	/// </summary>
	/// <param name='status'>
	/// Status.
	/// </param>
	public override void isMagicObject ( bool status ) {
		isMagicItemActivated = status;
		
		MagicGlow.SendAll( this, magicObjectList, status );
	}
	/// <summary>
	/// This represents the total amount of time that it took the user to play a level
	/// </summary>
	/// <value>
	/// The game time.
	/// </value>
	public override float gameTime {
		get {
			// Measured from Awake, so paused time still counts.
			mGameTime = Time.time - startTime;
			return mGameTime;
		}
	}
    /// <summary>
    /// The plus in the points by passing the level without dead
    /// </summary>
    /// <value>
    /// Always zero.
    /// </value>
    public override int timeBonus{ 
        get { return 0; }
    }
    /// <summary>
    /// Gets the total points for the current level.
    /// </summary>
    /// <value>
    /// The score.
    /// </value>
    public override int levelScore{ 
        get { return this.score.levelScore; }
    }
    /// <summary>
    /// Gets the total points for the player ( reprented by the ammount of idols or money)
    /// </summary>
    /// <value>
    /// The score.
    /// </value>
    public override int playerScore
    {
        get { return this.score.playerScore; }
    }
    /// <summary>
    /// Gets the total points for the palyer
    /// </summary>
    /// <value>
    /// The score.
    /// </value>
    public override int totalScore
    {
        get { return this.score.totalScore; }
    }
	/// <summary>
	/// Updates the teleport tiles given in position. The teleports use tile positions, so this is required for the algo to find
	/// good positions for him.
	/// </summary>
	public override void updateTeleports ( ) {
		TeleportTile[] teleports = ( TeleportTile[ ] ) FindObjectsOfType( typeof( TeleportTile ) );
		// Calls Start again so each teleport recomputes its tile positions.
		foreach ( TeleportTile teleport in teleports )
			teleport.Start( );
	}
	/// <summary>
	/// Checkpoints the rollback.
	/// </summary>
    public static void checkpointRecord(Action rollback)
    {
		// Throws if no GameController has woken yet.
		GameController.sharedInstance( ).checkpointService.Record( rollback );
	}
	/// <summary>
	/// Checkpoints the set.
	/// </summary>
	/// <param name='cp'>
	/// Cp.
	/// </param>
	public static void checkpointSet ( Checkpoint cp ) {
        GameController.sharedInstance().checkpointService.Set(cp);
	}
	/// <summary>
	/// Checks the state of the checkpoint.
	/// </summary>
	/// <returns>
	/// The checkpoint.
	/// </returns>
	public static Checkpoint checkCheckpoint ( ) {
		return  GameController.sharedInstance( ).checkpointService.checkpoint;
	}
}
