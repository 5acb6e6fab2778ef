using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Score controller. The points and the time of a run, its stars, and the total of all runs.
/// </summary>
[Serializable]
public class ScoreController : MonoBehaviour {

	/// <summary>
	/// Points for each star.
	/// </summary>
	public float[] starScores;
	/// <summary>
	/// All the points the level holds.
	/// </summary>
	public int levelScore;
	public Text scoreLabel;
	public Text timeLabel;

	private int mPlayerScore;
	private float mTime;

	public virtual int playerScore {
		get { return mPlayerScore; }
	}

	public virtual int totalScore {
		get { return PlayerPrefs.GetInt( "score.total" ); }
	}
	/// <summary>
	/// How many star scores the run reaches.
	/// </summary>
	public virtual int stars {
		get {
			int count = 0;
			foreach ( float starScore in starScores )
				if ( mPlayerScore >= starScore ) count++;
			return count;
		}
	}
	/// <summary>
	/// The run starts at no points and no time.
	/// </summary>
	public virtual void Begin ( ) {
		mPlayerScore = 0;
		mTime = 0;
		scoreLabel.text = "0";
		AddTime( 0 );
	}

	public virtual void AddScore ( int amount ) {
		mPlayerScore += amount;
		scoreLabel.text = mPlayerScore.ToString( );
	}

	public virtual void AddTime ( float seconds ) {
		mTime += seconds;
		timeLabel.text = Mathf.FloorToInt( mTime / 60 ).ToString( "00" ) + ":" + Mathf.FloorToInt( mTime % 60 ).ToString( "00" );
	}
	/// <summary>
	/// Stores the run's score and time under the level's name and adds it to the total.
	/// </summary>
	public virtual void Commit ( ) {
		string level = Application.loadedLevelName;
		PlayerPrefs.SetInt( level + ".score", mPlayerScore );
		PlayerPrefs.SetFloat( level + ".time", mTime );
		PlayerPrefs.SetInt( "score.total", totalScore + mPlayerScore );
	}
}
