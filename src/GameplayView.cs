/*
 * In-level HUD that shows elapsed time, a frame-rate readout, ruby and idol counts, and the pause,
 * death, resurrection and victory windows. Button handlers pause or resume through the
 * GameplayController and read or write ruby and idol totals in PlayerPrefs. OnPlayerDeath starts a
 * countdown that Update runs on unscaled time, and when it expires the current scene reloads.
 * Leaving for the map sets a PlayerPrefs flag that the main menu reads once.
 */
using UnityEngine;
using UnityEngine.UI;


[System.Serializable]
public class GameplayView : MonoBehaviour
{
	public GameplayController controller;
	public Image playerPortrait;
	public Toggle muteToggle;
	public Text rubyCount;
	public TreasureBar treasureBar;
	public GameObject rubyAddWindow;
	public GameObject pauseWindow;
	public GameObject victoryWindow;
	public ChestGame prizeWindow;
	public GameObject resurrectWindow;
	public Text resurrectCost;
	public float resurrectTimeout = 3.0f;
	public Slider resurrectSlider;
	public Image resurrectImage;
	public Text resurrectTimer;
	public Text timeLabel;
	public Text timeOnScreen; 
	
	public Text debugInfo;
	public Text timeBonus;
	public Counter levelScore;
	public Text totalScore;

	public GameObject idolAddWindow;
	public Text idolCount;
	public float idolPrice = 10;
	
	private MainPlayerFSM playerFsm;

	public GameObject BackgroundMusic;
	
	
	// Debug stuff
	private Coroutine magicToggleCoroutine;
	private int framecount;
	private float timestamp;
	private float fps;
	private string debugString = string.Empty;
	

	public GameObject adPlayer;

	public GameObject checkpointButton, restrartButton;

	public Text gameTime, gameScore;

	public GameObject LeaderboardsPanel, CollectMoreText;

	private float deathTime;
	
	private void Start()
	{
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		playerFsm = player.GetComponent<MainPlayerFSM>();
		// Mirrors the current global volume, so the toggle starts checked when audio is already
		// silent.
		muteToggle.isOn = AudioListener.volume == 0;
		
		timestamp = Time.time;

		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	private void Update()
	{
		TimeOnScreen();

		// Debug
		if(Time.time - timestamp > 1.0f)
		{
			// After more than a second, the summed per-frame rates are averaged: sixty frames at
			// about 60 fps sum to about 3600, which shows as "60.0".
			debugString = "fps: " + (fps / framecount).ToString("00.0") + " scene: " + Application.loadedLevelName;
			framecount = 0;
			timestamp = Time.time;
			fps = 0;
		}
		else
		{
			framecount += 1;
			fps += 1.0f / Time.unscaledDeltaTime;
		}
		
		
		// Resurrect timer
		if (resurrectWindow.activeSelf)
		{	
			// Unscaled time keeps the countdown running while play is paused. Example: with a
			// timeout of 3 and 1.2 s since death, dT is 1.8, norm is 0.6 and the timer reads
			// "1.8". Values under one have no leading zero, such as ".5".
			float dT = resurrectTimeout - (Time.unscaledTime - deathTime);
			if (dT < 0)
			{
				resurrectWindow.SetActive(false);

				// timeScale is a global setting that a scene load does not reset, so it is
				// restored before reloading.
				Time.timeScale = 1;
				Application.LoadLevel(Application.loadedLevel);
			}
			else
			{
				float norm = dT / resurrectTimeout;
				
				if (resurrectSlider) resurrectSlider.value = norm;
				if (resurrectImage) resurrectImage.fillAmount = norm;
				
				resurrectTimer.text = dT.ToString(".0");
			}
		}

		// The activeInHierarchy test stops the button swap from repeating once the checkpoint
		// button is showing.
		if( GameController.checkCheckpoint() && !checkpointButton.activeInHierarchy )
			CheckpointButtonTurnOn();

		debugInfo.text = debugString;
	}

	public virtual void OnCameraHomeClick()
	{
		Camera.main.gameObject.SendMessage("OnCameraHome");
	}

    public virtual void OnRubyAddClick()
	{
		if(rubyAddWindow) rubyAddWindow.SetActive(true);
	}
	
    public virtual void OnRubyBuyClick(int amount)
	{	
		PlayerPrefs.SetInt("items.ruby", PlayerPrefs.GetInt("items.ruby") + amount);
		rubyAddWindow.SetActive(false);
		rubyCount.text = PlayerPrefs.GetInt("items.ruby").ToString();
	}

	public virtual void OnIdolAddClick()
	{
		idolAddWindow.SetActive(true);
	}
	
	public virtual void OnIdolBuyClick(int amount)
	{
		// The cost is amount times idolPrice. Three idols at 10 cost 30 rubies, so a player
		// holding 25 is sent to the ruby shop instead.
		float price = amount * idolPrice;
		int hasRubys = PlayerPrefs.GetInt("items.ruby");
		
		if (hasRubys >= price)
		{
			PlayerPrefs.SetInt("items.ruby", (int)(PlayerPrefs.GetInt("items.ruby") - price));
			PlayerPrefs.SetInt("items.idol", PlayerPrefs.GetInt("items.idol") + amount);
			rubyCount.text = PlayerPrefs.GetInt("items.ruby").ToString();
			idolCount.text = PlayerPrefs.GetInt("items.idol").ToString();
			
			idolAddWindow.SetActive(false);
		}
		else
		{
			OnRubyAddClick(); // Go to ruby shop
		}
	}
	
	public virtual void OnPauseClick()
	{
		controller.Pause();
		pauseWindow.SetActive(true);
	}
	
	public virtual void OnCancelClick(GameObject window)
	{
		window.SetActive(false);
	}
	
    public virtual void OnMuteToggle()
	{
		AudioListener.volume = muteToggle.isOn ? 0 : 1;
	}
	
    public virtual void OnPlayClick()
	{
		pauseWindow.SetActive(false);
		controller.Resume();
	}

    public virtual void OnRestartClick()
	{
		Application.LoadLevel(Application.loadedLevel);
	}

    public virtual void OnResurrectClick()
	{
		// GameController decides whether resurrection succeeds. If it fails, the idol shop opens
		// when one is assigned; otherwise the level restarts as it does on timeout.
		if(!GameController.sharedInstance().resurrect( playerFsm.gameObject ) )
		{
			if (idolAddWindow)
				idolAddWindow.SetActive(true);
			else 
			{
				resurrectWindow.SetActive(false);
				Time.timeScale = 1;
				Application.LoadLevel(Application.loadedLevel);
			}
		}
		else
		{

			resurrectWindow.SetActive(false);
			Time.timeScale = 1;	
			
			//Reset ui labels
			idolCount.text = PlayerPrefs.GetInt("items.idol").ToString();

		}
	}
	
    public virtual void OnMapClick()
	{
		// MainmenuView.Start reads this flag to open its map screen and then clears it.
		PlayerPrefs.SetInt("map.visible", 1);
		Application.LoadLevel(0);
	}
	
    public virtual void OnFreeRubyClick()
	{
	}

	
    public virtual void OnNextClick()
	{
		// Marks this scene name as last completed. On the map, the LevelButton with the matching
		// id plays its unlock transitions and then clears the mark.
		Persistance.SetLevelCompleted(Application.loadedLevelName);
		PlayerPrefs.SetInt("map.visible", 1);
		Application.LoadLevel(0);
	}
	
    public virtual void OnPlayerSpawned(GameObject player)
	{
		CharacterTexture character = player.GetComponent<CharacterTexture>();
		
		if (character && character.sprite) // hero specific portrait
			playerPortrait.overrideSprite = character.sprite;
	}

    public virtual void OnPlayerDeath()
	{
		// The time is recorded before the window opens, so the first countdown frame measures from
		// this death.
		deathTime = Time.unscaledTime;
		resurrectWindow.SetActive(true);
		controller.Pause();
	}
	
    public virtual void OnVictory()
	{
		controller.Pause();

		totalScore.text = gameScore.text;
		timeLabel.text = gameTime.text;

		victoryWindow.SetActive(true);
	}
	

	public virtual void TimeOnScreen()
	{
		float time = GameController.sharedInstance().gameTime;
		// Both parts are floored: 125.7 seconds shows as "02:05".
		string minutes = Mathf.FloorToInt( time / 60 ).ToString( "00" );
		string seconds = Mathf.FloorToInt( time % 60 ).ToString( "00" );
		
		timeOnScreen.text =  minutes + ":" + seconds;
	}

	public virtual void LoadNextLevel()
	{
		int level = Application.loadedLevel + 1;
		Application.LoadLevel( level );
	}

	public virtual void TurnOffMusic()
	{
		BackgroundMusic.SetActive(false);
	}
		

	public virtual void CheckpointButtonTurnOn()
	{
		checkpointButton.SetActive(true);
		restrartButton.SetActive(false);
	}	


	public virtual void OnPostTime()
	{
	}	


	public virtual void ShowLeaderBoards()
	{
		// The leaderboard panel appears only when the player's score equals the level score; any
		// other score shows the collect-more prompt.
		if (GameController.sharedInstance().playerScore == GameController.sharedInstance().levelScore)
		{
			LeaderboardsPanel.SetActive (true);
			CollectMoreText.SetActive (false);
		}
		else
		{
			LeaderboardsPanel.SetActive (false);
			CollectMoreText.SetActive (true);
		}
	}

	private void UnlockAchievement()
	{
	}

}
