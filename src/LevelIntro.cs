/*
 * Unity component whose Start, Update and Main methods run no code.
 */
using UnityEngine;

[System.Serializable]
public class LevelIntro : MonoBehaviour
{
	public void Start()
	{
	}
	
	public void Update()
	{
	}	
	
	public void Main()
	{}
}
