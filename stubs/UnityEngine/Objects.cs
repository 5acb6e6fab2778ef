// Stand-in for the Unity engine's objects, components and messages. Plain: no physics, rendering,
// sound or input; only what the game's scripts call. Engine.cs runs the life cycle and the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Behaviour.enabled is a plain field here, so changing it calls no OnEnable or OnDisable,
	/// unlike Unity, where the enabled setter calls them.
	/// </summary>
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	/// <summary>
	/// Base of everything in a scene; a destroyed object counts as null.
	/// </summary>
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		public static implicit operator bool( Object o ) => !ReferenceEquals( o, null ) && !o.destroyed;

		public static bool operator ==( Object a, Object b ) => ( !a && !b ) || ReferenceEquals( a, b );

		public static bool operator !=( Object a, Object b ) => !( a == b );

		/// <summary>
		/// Destroys the object at the end of the frame.
		/// </summary>
		public static void Destroy( Object obj ) {
			if ( obj ) Engine.toDestroy.Add( obj );
		}

		public static Object FindObjectOfType( Type type ) => FindObjectsOfType( type ).FirstOrDefault( );

		/// <summary>
		/// Components of that type on objects active in the hierarchy, in an array of that type.
		/// </summary>
		public static Object[] FindObjectsOfType( Type type ) {
			Component[] found = Engine.objects.Where( g => g.activeInHierarchy ).SelectMany( g => g.components )
				.Where( type.IsInstanceOfType ).ToArray( );
			Object[] result = ( Object[] )Array.CreateInstance( type, found.Length );
			Array.Copy( found, result, found.Length );
			return result;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>( );
		public string tag = "Untagged";
		public int layer;

		public GameObject( string name ) {
			this.name = name;
			activeSelf = true;
			Engine.objects.Add( this );
			transform = AddComponent<Transform>( );
		}

		public Transform transform { get; }
		public GameObject gameObject => this;
		public bool activeSelf { get; private set; }
		public bool activeInHierarchy => activeSelf && ( transform.parent == null || transform.parent.gameObject.activeInHierarchy );

		/// <summary>
		/// Activating wakes every component of the subtree that is now active in the hierarchy.
		/// </summary>
		public void SetActive( bool value ) {
			bool wasActive = activeInHierarchy;
			activeSelf = value;
			if ( !wasActive && activeInHierarchy )
				Activate( );
		}

		private void Activate( ) {
			foreach ( Component c in components.ToArray( ) )
				if ( activeInHierarchy && c is MonoBehaviour b ) Engine.Wake( b );
			foreach ( Transform child in transform.children.ToArray( ) )
				if ( child.gameObject.activeInHierarchy ) child.gameObject.Activate( );
		}

		public T AddComponent<T>( ) where T : Component, new( ) {
			T c = new T( );
			c.gameObject = this;
			components.Add( c );
			if ( c is MonoBehaviour b && activeInHierarchy ) Engine.Wake( b );
			return c;
		}

		public T GetComponent<T>( ) => components.OfType<T>( ).FirstOrDefault( );
		public Component GetComponent( Type type ) => components.FirstOrDefault( type.IsInstanceOfType );
		/// <summary>
		/// The component whose class has that name.
		/// </summary>
		public Component GetComponent( string type ) => components.FirstOrDefault( c => c.GetType( ).Name == type );
		public T[] GetComponents<T>( ) => components.OfType<T>( ).ToArray( );

		public void SendMessage( string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver ) =>
			Deliver( new[] { this }, method, value, options );
		public void SendMessage( string method, SendMessageOptions options ) => SendMessage( method, null, options );

		public void SendMessageUpwards( string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver ) =>
			Deliver( Ancestors( ), method, value, options );

		public void BroadcastMessage( string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver ) =>
			Deliver( ActiveSubtree( ), method, value, options );
		public void BroadcastMessage( string method, SendMessageOptions options ) => BroadcastMessage( method, null, options );

		private IEnumerable<GameObject> Ancestors( ) {
			for ( Transform t = transform; t != null; t = t.parent )
				yield return t.gameObject;
		}

		private IEnumerable<GameObject> ActiveSubtree( ) =>
			new[] { this }.Concat( transform.children.Where( c => c.gameObject.activeInHierarchy ).SelectMany( c => c.gameObject.ActiveSubtree( ) ) );

		private static void Deliver( IEnumerable<GameObject> targets, string method, object value, SendMessageOptions options ) {
			bool received = false;
			foreach ( GameObject go in targets.ToList( ) )
				foreach ( Component c in go.components.ToArray( ) )
					received |= Engine.Call( c, method, value );
			if ( !received && options == SendMessageOptions.RequireReceiver )
				Debug.LogError( "SendMessage " + method + " has no receiver!" );
		}

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag( string tag ) => Engine.objects.FirstOrDefault( g => g.tag == tag && g.activeInHierarchy );
		public static GameObject FindWithTag( string tag ) => FindGameObjectWithTag( tag );
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>( ) => gameObject.GetComponent<T>( );
		public void SendMessage( string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver ) =>
			gameObject.SendMessage( method, value, options );
		public void BroadcastMessage( string method, SendMessageOptions options ) => gameObject.BroadcastMessage( method, options );
	}

	public class Transform : Component
	{
		/// <summary>
		/// Position is a plain world field. Moving a parent leaves its children where they are,
		/// unlike Unity, where a child follows its parent.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		/// <summary>
		/// Forward is set on its own and does not follow rotation, unlike Unity, where it is
		/// derived from rotation.
		/// </summary>
		public Vector3 forward = new Vector3( 0, 0, 1 );
		internal readonly List<Transform> children = new List<Transform>( );
		private Transform mParent;

		public Transform parent {
			get => mParent;
			set {
				mParent?.children.Remove( this );
				mParent = value;
				mParent?.children.Add( this );
			}
		}

		public int childCount => children.Count;
		public Transform GetChild( int index ) => children[ index ];
		/// <summary>
		/// This adds to position and ignores rotation, unlike Unity, whose Translate(Vector3) moves
		/// in local space by default.
		/// </summary>
		public void Translate( Vector3 translation ) { position += translation; }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		/// <summary>
		/// Runs the routine to its first yield now, then on from frame to frame while the object lives.
		/// </summary>
		public Coroutine StartCoroutine( IEnumerator routine ) {
			Coroutine coroutine = new Coroutine { owner = this, routine = routine };
			Engine.coroutines.Add( coroutine );
			Engine.Resume( coroutine );
			return coroutine;
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int frame;
		internal float until;
	}

	/// <summary>
	/// Waits that many seconds of game time.
	/// </summary>
	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds( float seconds ) { this.seconds = seconds; }
	}
}
