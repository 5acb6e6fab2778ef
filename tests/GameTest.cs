using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

/// <summary>
/// Each test starts with no saved progress, the example's scenes and the console captured.
/// </summary>
public abstract class GameTest {

	protected readonly StringWriter log = new StringWriter( );

	protected GameTest( ) {
		PlayerPrefs.path = Path.Combine( Path.GetTempPath( ), "tile-puzzle-tests", "PlayerPrefs.txt" );
		PlayerPrefs.DeleteAll( );
		System.Console.SetOut( log );
		Scenes.Register( );
	}

	/// <summary>
	/// Starts the player at that scene and steps its first frame.
	/// </summary>
	protected static void Load( int scene ) {
		Engine.Run( scene );
		Frames( 1 );
	}

	protected static void Frames( int count, float seconds = 1 / 60f ) {
		for ( int i = 0; i < count; i++ )
			Engine.Step( seconds );
	}

	protected static T Find<T>( ) where T : Object => ( T )Object.FindObjectOfType( typeof( T ) );

	/// <summary>
	/// The scene's object of that name, active or not.
	/// </summary>
	protected static GameObject Named( string name ) {
		Transform root = Find<Transform>( );
		while ( root.parent != null ) root = root.parent;
		return Search( root, name );
	}

	private static GameObject Search( Transform t, string name ) {
		if ( t.name == name ) return t.gameObject;
		for ( int i = 0; i < t.childCount; i++ ) {
			GameObject found = Search( t.GetChild( i ), name );
			if ( found != null ) return found;
		}
		return null;
	}
}
