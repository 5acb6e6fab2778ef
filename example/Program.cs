// The host: registers the scene list, starts the game at the menu scene and steps frames until
// the game quits.
using UnityEngine;

Scenes.Register( );
Engine.Run( 0 );
while ( Application.isPlaying )
	Engine.Step( 1 / 60f );
Debug.Log( "Idols: " + PlayerPrefs.GetInt( "items.idol" ) );
