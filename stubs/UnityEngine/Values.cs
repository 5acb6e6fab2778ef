// Stand-in for the Unity engine's values and the plain components the game touches: renderers,
// sound, animation, camera and screen. Nothing is drawn or heard; a clip played prints its name.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2( float x, float y ) { this.x = x; this.y = y; }
		public static Vector2 operator +( Vector2 a, Vector2 b ) => new Vector2( a.x + b.x, a.y + b.y );
		public static Vector2 operator *( Vector2 a, float d ) => new Vector2( a.x * d, a.y * d );
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3( float x, float y, float z ) { this.x = x; this.y = y; this.z = z; }
		public static float Distance( Vector3 a, Vector3 b ) => MathF.Sqrt( ( a.x - b.x ) * ( a.x - b.x ) + ( a.y - b.y ) * ( a.y - b.y ) + ( a.z - b.z ) * ( a.z - b.z ) );
		public static Vector3 operator +( Vector3 a, Vector3 b ) => new Vector3( a.x + b.x, a.y + b.y, a.z + b.z );
		public static Vector3 operator -( Vector3 a, Vector3 b ) => new Vector3( a.x - b.x, a.y - b.y, a.z - b.z );
		public static Vector3 operator *( Vector3 a, float d ) => new Vector3( a.x * d, a.y * d, a.z * d );
		public static Vector3 operator *( float d, Vector3 a ) => a * d;
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public static Quaternion identity => new Quaternion { w = 1 };
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color( float r, float g, float b, float a = 1 ) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red => new Color( 1, 0, 0 );
		public static Color yellow => new Color( 1, 1, 0 );
		public static Color green => new Color( 0, 1, 0 );
		public static Color Lerp( Color from, Color to, float t ) =>
			new Color( Mathf.Lerp( from.r, to.r, t ), Mathf.Lerp( from.g, to.g, t ), Mathf.Lerp( from.b, to.b, t ), Mathf.Lerp( from.a, to.a, t ) );
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect( float x, float y, float width, float height ) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct LayerMask
	{
		public int value;
	}

	public static class Mathf
	{
		public static int FloorToInt( float f ) => ( int )Math.Floor( f );
		public static float Lerp( float a, float b, float t ) => a + ( b - a ) * Math.Clamp( t, 0, 1 );
		public static float Abs( float f ) => Math.Abs( f );
		public static float Max( float a, float b ) => Math.Max( a, b );
	}

	public static class Random
	{
		private static readonly System.Random random = new System.Random( );
		/// <summary>
		/// From min up to, not including, max.
		/// </summary>
		public static int Range( int min, int max ) => random.Next( min, max );
	}

	public class Material
	{
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material( );
	}

	public class Collider : Component { }

	public class Sprite : Object { }

	public class AudioClip : Object { }

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public static class AudioSource
	{
		public static void PlayClipAtPoint( AudioClip clip, Vector3 position ) => Debug.Log( "Sound: " + clip.name );
	}

	public class AnimationClip : Object { }

	public class Animation : Behaviour
	{
		private string clip;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Only the last added clip's name is kept, so playing an earlier clip fails, unlike Unity,
		/// where an Animation holds every clip added.
		/// </summary>
		public void AddClip( AnimationClip clip, string name ) { this.clip = name; }
		/// <summary>
		/// isPlaying keeps whatever the last Play set, since no clip ever finishes here, unlike
		/// Unity.
		/// </summary>
		public bool Play( string name ) => isPlaying = name == clip;
	}

	public class Animator : Behaviour
	{
		public void SetTrigger( string name ) => Debug.Log( gameObject.name + ": " + name );
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// The camera tagged "MainCamera".
		/// </summary>
		public static Camera main => GameObject.FindGameObjectWithTag( "MainCamera" )?.GetComponent<Camera>( );
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public class RectTransform : Component
	{
		public Vector2 anchoredPosition;
		public Rect rect;
	}
}
