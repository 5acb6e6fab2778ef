/*
 * Main menu controller that switches between the main, settings, map and avatar screens and
 * handles the ruby and idol shops through PlayerPrefs. Choosing a level on the map opens the
 * avatar window with that level's saved stars, score and time. The avatar button then loads the
 * scene named by the level id. The controller reads and clears the map flag set by the gameplay
 * view, and plays an intro cutscene the first time the map is shown.
 */
using UnityEngine;
using System; 
using UnityEngine.UI;


[System.Serializable]
public class MainmenuView : CommonBehaviour
{
    public GameObject mainScreen;
	public GameObject settingsScreen;
	public GameObject mapScreen;
	public GameObject rubyAddWindow;
	public Text rubyCount;
	public GameObject idolAddWindow;
	public Text idolCount;
	public float idolPrice = 10;
	public GameObject avatarWindow;
	public Text avatarIdolCount;
	
	public GameObject debugWindow;
	public Text levelNumber;
	
	public Animator laraButton;
	public Animator larsButton;
	
	public GameObject[] stars;
	
	public AudioClip playClickAudio;

	
	public Text levelScore;
	public Text levelTime;

	public Button startCutscene;

	public GameObject adPlayer;

	public Toggle muteToggle;

	public GameObject LoginPanel;
	public GameObject PlayButton;

	public Text PlayerName;
	public GameObject PlayerLogined;

	string selectedLevel = string.Empty;
	private void Start()
	{
		// New players start with five idols.
		if (!PlayerPrefs.HasKey("items.idol"))
			PlayerPrefs.SetInt("items.idol", 5);
		
		// Restores normal speed in case the menu was entered from a paused level.
		Time.timeScale = 1;
		
		debugWindow.SetActive(Application.isEditor || Debug.isDebugBuild);
		// The flag is read and then cleared, so the map opens directly only right after a level
		// has set it.
		mapScreen.SetActive(1 == PlayerPrefs.GetInt("map.visible", 0));
		PlayerPrefs.SetInt("map.visible", 0);

        DateTime now = System.DateTime.Now;
        // date YYYY, MM, DD
        DateTime targedDate = new DateTime(2017, 7, 16);
        // Compares the current local time with a fixed cutoff and quits once the cutoff has
        // passed.
        int result = DateTime.Compare(now, targedDate);
        Debug.Log(result);

        if (result > 0)
            Application.Quit();
	}

	public virtual void LateUpdate()
	{
	}
	
	public virtual void OnSettingsClick()
    {
		settingsScreen.SetActive(true);
        PlayOneShot(playClickAudio);
    }

	public virtual void OnFacebookClick()
	{
	}

	public virtual void OnLocalSavePlayClick()
	{			
		PlayerPrefs.SetInt("LocalSave", 1);
		ShowMap();
	}
	
	public virtual void OnWebSavePlayClick()
	{
		PlayerPrefs.SetInt("LocalSave", 0);
	}
	
	public virtual void ShowMap()
	{
		PlayOneShot(playClickAudio);
		mapScreen.SetActive(true);

		Debug.Log("Check Intro " + PlayerPrefs.GetInt("intro"));
		// The first visit clicks the cutscene button to play the intro. Later visits only draw its
		// transition path instantly with Show.
		if(PlayerPrefs.GetInt("intro") != 1 )
        {
			PlayerPrefs.SetInt("intro", 1);
            startCutscene.onClick.Invoke();
        }
		else
			startCutscene.GetComponent<LevelTransition>().Show();


		//запрещаем возможность обновить(пересохранить) прогресс локально
		Persistance.SaveLoaded = false;
	}

	public virtual void OnRubyAddClick()
	{
		rubyAddWindow.SetActive(true);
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
		// Same purchase rule as in gameplay, but this also refreshes the avatar window's idol
		// label.
		float price = amount * idolPrice;
		int hasRubys = PlayerPrefs.GetInt("items.ruby");
		
		if (hasRubys >= price)
		{
			PlayerPrefs.SetInt("items.ruby", (int)(PlayerPrefs.GetInt("items.ruby") - price));
			PlayerPrefs.SetInt("items.idol", PlayerPrefs.GetInt("items.idol") + amount);
			rubyCount.text = PlayerPrefs.GetInt("items.ruby").ToString();
			avatarIdolCount.text= idolCount.text = PlayerPrefs.GetInt("items.idol").ToString();
			
			idolAddWindow.SetActive(false);
		}
		else
		{
			OnRubyAddClick(); // Go to ruby shop
		}
	}


	public virtual void OnFreeIdolClick()
	{
		adPlayer.SendMessage("OnAdvertise", false);
	}
	
	
	public virtual void OnLevelClick(string level)
	{
		int stars = Persistance.GetLevelStars(level);
		
		// A level with no saved time falls back to 1234.5 seconds, which splits into 20 minutes
		// and 34.5 seconds.
		float time = PlayerPrefs.GetFloat(level + ".time", 1234.5f);		
		int minutes = Mathf.FloorToInt(time / 60);
		float seconds = time % 60;
		
		selectedLevel = level;

		levelNumber.text = LevelNumberString(selectedLevel);
		levelScore.text = PlayerPrefs.GetInt(level + ".score", 0).ToString();
		levelTime.text = string.Format("{0:00.}:{1:00.}", minutes, seconds);

		for (int i = 0; i < this.stars.Length; i++)
			this.stars[i].SetActive(i < stars);
		
		avatarWindow.SetActive(true);

		// Avatar 0 highlights the first character button; any other value highlights the second.
		if (Persistance.GetAvatar() == 0)
			laraButton.SetTrigger("Active");
		else
			larsButton.SetTrigger ("Active");
	}

	public virtual void OnReturnClick(GameObject screen)
	{
		screen.SetActive(false);
	}

	public virtual void OnAvatarClick()
	{
		// Loads by scene name, so level ids must match scene names in the build.
		Application.LoadLevel(selectedLevel);
	}
		
	public virtual void SetCharacter(int id)
	{
		Persistance.SetAvatar (id);
	}

	public virtual void OnGuiExitClick()
	{
		Application.Quit();
	}

	public virtual void OnMuteToggle()
	{
		AudioListener.volume = muteToggle.isOn ? 0 : 1;
	}	

	private void OnGuiSound(AudioClip clip)
	{
		PlayOneShot(clip);
	}

	private string LevelNumberString(string name)
	{
		// Example: "world-3" gives "3", "a-b-c" gives "b", and a name with no dash gives "Err".
		string[] parse = name.Split('-');
		string value = "Err";
		
		if (parse.Length > 1)
			value = parse[1];
		
		return value;
	}

    public virtual void DeleteLocalSave()
	{
		Persistance.Clear(); 
	}
	
	public virtual void OpenAllLevels()
	{
	}

	public virtual void SaveProgressToIDnet()
	{
		Persistance.SaveLevels();
	}
	
	public virtual void LoadProgressFromIDnet()
	{
	}

}
