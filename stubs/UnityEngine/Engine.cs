// Stand-in for the Unity engine's player loop, application, time, log and saved preferences.
// Engine is the host's own handle (not engine API): it holds the scene list, starts a scene and
// steps frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// The host's scene list: a name and the code that builds that scene.
		/// </summary>
		public static readonly List<(string name, Action build)> scenes = new List<(string name, Action build)>( );
		internal static readonly List<GameObject> objects = new List<GameObject>( );
		internal static readonly List<Object> toDestroy = new List<Object>( );
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>( );
		internal static int frame, pendingLevel = -1;
		private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>( );

		/// <summary>
		/// Starts the player anew at that scene.
		/// </summary>
		public static void Run( int scene ) {
			Time.timeScale = 1;
			Application.isPlaying = true;
			pendingLevel = scene;
			LoadPending( );
		}

		/// <summary>
		/// One frame: Start where due, Update, coroutines, then destroys and a pending level load.
		/// </summary>
		public static void Step( float seconds ) {
			frame++;
			Time.unscaledTime += seconds;
			Time.unscaledDeltaTime = seconds;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			MonoBehaviour[] live = ( MonoBehaviour[] )Object.FindObjectsOfType( typeof( MonoBehaviour ) );
			foreach ( MonoBehaviour b in live )
				if ( !b.started && Runs( b ) ) {
					b.started = true;
					Call( b, "Start", null );
				}
			foreach ( MonoBehaviour b in live )
				if ( Runs( b ) ) Call( b, "Update", null );
			foreach ( Coroutine c in coroutines.ToArray( ) )
				if ( !c.owner || !c.owner.gameObject.activeInHierarchy ) coroutines.Remove( c );
				else if ( c.frame < frame && Time.time >= c.until ) Resume( c );
			DestroyPending( );
			LoadPending( );
		}

		private static bool Runs( MonoBehaviour b ) => b && b.awoken && b.enabled && b.gameObject.activeInHierarchy;

		internal static void Wake( MonoBehaviour b ) {
			if ( !b.awoken ) {
				b.awoken = true;
				Call( b, "Awake", null );
			}
			if ( b.enabled && b.gameObject.activeInHierarchy ) Call( b, "OnEnable", null );
		}

		internal static void Resume( Coroutine c ) {
			c.frame = frame;
			if ( !c.routine.MoveNext( ) ) coroutines.Remove( c );
			else c.until = c.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
		}

		/// <summary>
		/// Calls the game's method of that name on the component, the most derived declaration first,
		/// with the value when it takes one; false when there is none.
		/// </summary>
		internal static bool Call( Component target, string name, object value ) {
			Type type = target.GetType( );
			if ( !methods.TryGetValue( ( type, name ), out MethodInfo method ) ) {
				for ( Type t = type; method == null && t.Assembly != typeof( Engine ).Assembly; t = t.BaseType )
					method = t.GetMethods( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly )
						.FirstOrDefault( m => m.Name == name && m.GetParameters( ).Length <= 1 );
				methods[ ( type, name ) ] = method;
			}
			if ( method == null ) return false;
			try {
				method.Invoke( target, method.GetParameters( ).Length == 0 ? null : new[] { value } );
			}
			catch ( TargetInvocationException e ) {
				ExceptionDispatchInfo.Capture( e.InnerException ).Throw( );
			}
			return true;
		}

		private static void DestroyPending( ) {
			while ( toDestroy.Count > 0 ) {
				Object[] batch = toDestroy.ToArray( );
				toDestroy.Clear( );
				foreach ( Object o in batch )
					if ( o is GameObject g ) Kill( g );
			}
		}

		private static void Kill( GameObject g ) {
			if ( g.destroyed ) return;
			foreach ( Transform child in g.transform.children.ToArray( ) ) Kill( child.gameObject );
			foreach ( Component c in g.components.ToArray( ) ) {
				if ( c is MonoBehaviour b && b.awoken ) Call( b, "OnDestroy", null );
				c.destroyed = true;
			}
			g.destroyed = true;
			g.transform.parent = null;
			objects.Remove( g );
		}

		private static void LoadPending( ) {
			if ( pendingLevel < 0 ) return;
			int level = pendingLevel;
			pendingLevel = -1;
			toDestroy.AddRange( objects );
			DestroyPending( );
			coroutines.Clear( );
			Application.loadedLevel = level;
			Application.loadedLevelName = scenes[ level ].name;
			scenes[ level ].build( );
		}
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		public static bool isEditor => false;
		public static bool isPlaying { get; internal set; } = true;

		/// <summary>
		/// Ends the run: the host's loop stops after this frame.
		/// </summary>
		public static void Quit( ) {
			Debug.Log( "Application.Quit" );
			isPlaying = false;
		}

		/// <summary>
		/// Loads that scene of the host's list at the end of the frame.
		/// </summary>
		public static void LoadLevel( int index ) {
			if ( index < 0 || index >= Engine.scenes.Count ) Debug.LogError( "Level " + index + " is not in the scene list" );
			else Engine.pendingLevel = index;
		}

		public static void LoadLevel( string name ) {
			int index = Engine.scenes.FindIndex( s => s.name == name );
			if ( index < 0 ) Debug.LogError( "Level '" + name + "' is not in the scene list" );
			else LoadLevel( index );
		}
	}

	public static class Time
	{
		public static float time, deltaTime, unscaledTime, unscaledDeltaTime;
		public static float timeScale = 1;
	}

	public static class Debug
	{
		public static bool isDebugBuild => false;
		public static void Log( object message ) => Console.WriteLine( message );
		public static void LogWarning( object message, Object context = null ) => Console.WriteLine( "Warning: " + message );
		public static void LogError( object message ) => Console.WriteLine( "Error: " + message );
	}

	/// <summary>
	/// Saved preferences; Save writes them to a file that the next run reads.
	/// </summary>
	public static class PlayerPrefs
	{
		/// <summary>
		/// The host's choice of file.
		/// </summary>
		public static string path = Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.LocalApplicationData ), "tile-puzzle", "PlayerPrefs.txt" );
		private static Dictionary<string, object> prefs;

		private static Dictionary<string, object> Prefs => prefs ??= File.Exists( path )
			? File.ReadAllLines( path ).Select( l => l.Split( '\t', 3 ) ).ToDictionary( p => p[ 0 ],
				p => p[ 1 ] == "i" ? int.Parse( p[ 2 ] ) : p[ 1 ] == "f" ? float.Parse( p[ 2 ], CultureInfo.InvariantCulture ) : ( object )p[ 2 ] )
			: new Dictionary<string, object>( );

		public static void Save( ) {
			Directory.CreateDirectory( Path.GetDirectoryName( path ) );
			File.WriteAllLines( path, Prefs.Select( p => p.Key + ( p.Value is int ? "\ti\t" : p.Value is float ? "\tf\t" : "\ts\t" )
				+ Convert.ToString( p.Value, CultureInfo.InvariantCulture ) ) );
		}

		public static int GetInt( string key, int defaultValue = 0 ) => Prefs.TryGetValue( key, out object v ) && v is int i ? i : defaultValue;
		public static float GetFloat( string key, float defaultValue = 0 ) => Prefs.TryGetValue( key, out object v ) && v is float f ? f : defaultValue;
		public static string GetString( string key, string defaultValue = "" ) => Prefs.TryGetValue( key, out object v ) && v is string s ? s : defaultValue;
		public static void SetInt( string key, int value ) => Prefs[ key ] = value;
		public static void SetFloat( string key, float value ) => Prefs[ key ] = value;
		public static void SetString( string key, string value ) => Prefs[ key ] = value;
		public static bool HasKey( string key ) => Prefs.ContainsKey( key );
		public static void DeleteKey( string key ) => Prefs.Remove( key );
		public static void DeleteAll( ) => Prefs.Clear( );
	}
}
