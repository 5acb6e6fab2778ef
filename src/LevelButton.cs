/*
 * Map node for one level that chooses a completed, unlocked or locked look from Persistance when
 * it starts or is re-enabled. Awake gives each reachable next level a back-reference to this
 * button. A level marked last completed animates its outgoing LevelTransitions, and each animation
 * ends by calling Unlock on the next button. Unlock either saves the unlock or, when an item cost
 * is set, waits for UnlockItem to pay it.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class LevelButton : CommonBehaviour
{
	public string id;
	public bool initiallyOpen = false;
	
	public string unlockItem;
	public int unlockAmount = 0;

	public LevelTransition[] transitions;
	public GameObject[] stars;
	
	public GameObject locked;
	public GameObject itemLocked;
	public GameObject completed;

	public AnimationClip activeMotion;
	
	public AudioClip unlockAudio;
	
	private Button button;
    private LevelButton previous;
    private bool started;


	private void Awake()
	{
		button = GetComponent<Button>();
		foreach (LevelTransition transition in transitions)
		{			
			LevelButton level = transition.NextLevel();          
			if (level)
				level.previous = this;
		}
	}

	void Start()
	{
		bool unlocked = Persistance.GetLevelUnlocked(id);
		int starCount = Persistance.GetLevelStars(id);
		
		bool availableByTransition = previous != null ? Persistance.GetLevelUnlocked(previous.id) || previous.initiallyOpen : false;
		
		// A star count of -1 or lower means not completed; zero or more selects the completed
		// look.
		if (starCount > -1)
			StartCompleted(starCount);
		else if(unlocked || initiallyOpen) // in case of debug from world where all previous are hidden:
			StartUnlocked();
		else if (availableByTransition) // locked with item or condition unlock. current level unlocked with coin but this is still locked
			StartLocked();
		else
			StartLocked();
														
		started = true;
	}

	void OnEnable()
	{
		// OnEnable also fires before the first Start, so the started flag skips that call and
		// state is re-read only on later enables.
		if (started)
			Start();
	}

	public virtual void OnPlayClick()
	{
		gameObject.SendMessageUpwards("OnLevelClick", id);
	}
	
	public virtual bool ItemLocked 
	{ 	
		get 
		{
			// Item locking needs both a non-empty item and a positive amount.
			return !string.IsNullOrEmpty(unlockItem) && unlockAmount > 0;
		}
	}
	
	public virtual void OnUnlockClick() { UnlockItem(); }
	
	private void StartCompleted(int stars)
	{
		button.interactable = true;
		button.targetGraphic.enabled = true;
		locked.SetActive(false);
		itemLocked.SetActive(false);
		completed.SetActive(true);				
		
		UpdateStars(stars);
		
        // Only the level marked last completed animates its transitions. UnlockTransitions then
        // clears the mark, so the animation plays once.
        if (id == Persistance.GetLevelCompleted())
        {
			gameObject.SendMessageUpwards("ScrollTo", gameObject);
			UnlockTransitions();
        }
		else
			ShowTransitions();
	}


	private void StartUnlocked()
	{
		button.interactable = true;
		button.targetGraphic.enabled = true;
		locked.SetActive(false);
		itemLocked.SetActive(false);
		
		completed.SetActive(false);
		

		UpdateStars(0);
		AnimateActive();
		
		gameObject.SendMessageUpwards("ScrollTo", gameObject);
	}
	
	private void StartHidden()
	{
		button.interactable = false;
		button.targetGraphic.enabled = false;
		locked.SetActive(false);
		itemLocked.SetActive(false);
		completed.SetActive(false);
	}

	private void StartLocked()
	{
		button.interactable = false;
		button.targetGraphic.enabled = true;
		locked.SetActive(true);
		itemLocked.SetActive(false);
		completed.SetActive(false);
		
		UpdateStars(0);
	}
	
	public virtual void Unlock()
	{
		locked.SetActive(false);		//text and icon material
		
		// With an item cost, only the item-lock overlay is shown, and nothing is saved until
		// UnlockItem pays.
		if (ItemLocked)
			itemLocked.SetActive(true); 
		else
		{
			button.interactable = true;
		    PlayOneShot(unlockAudio);
			Persistance.SetLevelUnlocked(id, true);		
			// Re-running Start on the next levels refreshes their look now that this level is
			// saved as unlocked.
			StartNextLevels();
			AnimateActive();
		}
	}
	
	public virtual void UnlockItem()
	{			
		// If the items cannot be removed, nothing changes and the button stays locked.
		if (Persistance.TryRemoveItem(unlockItem, unlockAmount))
		{
			button.interactable = true;
			itemLocked.SetActive(false);
		    PlayOneShot(unlockAudio);
			Persistance.SetLevelUnlocked(id, true);		
			StartNextLevels();
		}
	}

	private void UpdateStars(int count)
	{
		// Example: a count of 2 with three star objects activates the first two and hides the
		// third.
		for (int i = 0; i < stars.Length; i++)
			stars[i].SetActive (i < count);
	}
	
	private void UnlockTransitions()
	{
		foreach (LevelTransition transition in transitions) 
		{
			transition.Unlock();
		}
		
		Persistance.ClearLevelCompleted();
	}

	private void ShowTransitions()
	{
		foreach (LevelTransition transition in transitions) 
		{
			transition.Show();
		}		
	}
	
	private void StartNextLevels()
	{
		foreach (LevelTransition transition in transitions) 
		{
			LevelButton level = transition.NextLevel();
			
			if(level)
				level.Start();
		}
	}
	
	private void AnimateActive()
	{
		gameObject.AddComponent<Animation>();
		GetComponent<Animation>().AddClip(activeMotion, activeMotion.name);

		GetComponent<Animation>().Play(activeMotion.name);
	}


	private void OnDebugUnlock()
	{
		button.interactable = true;
		button.targetGraphic.enabled = true;
		locked.SetActive(false);
		itemLocked.SetActive(false);
		completed.SetActive(false);
	}
}
