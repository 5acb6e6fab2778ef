/*
 * Path of waypoint child toggles between map levels, filled in one by one by Unlock or all at once
 * by Show. The shown flag lets only the first of these calls act.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public class LevelTransition : CommonBehaviour
{
	public LevelButton nextLevel;
	public Button intro;

	public float waypointDelay;
	public AudioClip waypointAudio;

	private bool shown;
	
	public virtual void Unlock()
	{
		if (!shown)
		{
			shown = true;
			StartCoroutine( Sequence() );
		}      
	}
	
	public virtual void Show()
	{
		if (!shown)
		{
			shown = true;
			for (int i = 0; i < transform.childCount; i++)
				SetWaypoint(transform.GetChild(i).gameObject);
			
			if (intro)
			{
				intro.interactable = true;
				intro.GetComponent<LevelTransition>().Show();
			}
		}      
	}

	public virtual LevelButton NextLevel()
	{
		// Falls back one hop, to the nextLevel of the intro button's own transition.
		return nextLevel ? nextLevel : intro ? intro.GetComponent<LevelTransition>().nextLevel : null;
	}

	private void SetWaypoint(GameObject waypoint)
	{
		Toggle toggle = waypoint.GetComponent<Toggle>();

		if (toggle && toggle.isOn == false)
			toggle.isOn = true;
	}
	
	IEnumerator Sequence()
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			// Example: four waypoints with a 0.5 second delay unlock the next level after 2.5
			// seconds. If there is no next level, the intro button is clicked through onClick.
			yield return new WaitForSeconds(waypointDelay);
			SetWaypoint(transform.GetChild(i).gameObject);
			PlayOneShot(waypointAudio);
		}		
		
		yield return new WaitForSeconds(waypointDelay);
		
		if (nextLevel)
		{
			nextLevel.Unlock();
			gameObject.SendMessageUpwards("ScrollTo", nextLevel.gameObject);
		}
		else if (intro)
		{
			intro.interactable = true;
			intro.onClick.Invoke();
		}
		else
			Debug.LogWarning("No intro or next level defined for transition", this);
	}
}
