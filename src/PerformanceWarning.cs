/*
 * Blinking label that tints toward red, yellow or green as the instantaneous frame rate falls
 * below each threshold, and fades out above green.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[System.Serializable]
public class PerformanceWarning : MonoBehaviour 
{
	public float green = 55;	
	public float yellow = 40;
	public float red = 25;
	public float blink = 0.5f;
	
	private Text label;
	
	public void Start()
	{
		label = GetComponent<Text>();
		StartCoroutine(Blink());
	}

	public void Update()
	{
		// 1/deltaTime == fps

		float value = 1 / Time.deltaTime;
		
		// Each frame the color moves 15% toward its target; for example, 30 fps is under 40 and
		// turns the label yellow.
		if (value < red)
			label.color = Color.Lerp(label.color, Color.red, 0.15f);

		else if (value < yellow)
			label.color = Color.Lerp(label.color, Color.yellow, 0.15f);

		else if (value < green)
			label.color = Color.Lerp(label.color, Color.green, 0.15f);

		else
		{
			float alpha = Mathf.Lerp(label.color.a, 0, 0.15f);
			Color color = label.color;
			color.a = alpha;
			label.color = color;
		}
	}
	
	public IEnumerator Blink()
	{
		// WaitForSeconds uses scaled time, so blinking stops while timeScale is zero.
		WaitForSeconds wait = new WaitForSeconds(blink);
		
		while(Application.isPlaying)
		{
			yield return wait;
			
			label.enabled = !label.enabled;
		}
	}
	
	public void Main()
	{}
}
