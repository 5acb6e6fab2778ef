/*
 * A fresh load of scene 0 must grant five idols and stop play.
 */
using UnityEngine;
using Xunit;

public class StartTest : GameTest {

	[Fact]
	public void TheMenuGivesANewPlayerFiveIdolsAndQuitsAtTheExpiryCheck( ) {
		Load( 0 );
		Assert.Equal( 5, PlayerPrefs.GetInt( "items.idol" ) );
		Assert.False( Application.isPlaying );
	}
}
