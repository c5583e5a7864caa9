// Stand-in for the Unity engine: GameObjects, components and a frame loop that the host runs; nothing drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>Base of engine objects; false when null or destroyed.</summary>
	public class Object
	{
		public string	name;
		internal bool	_destroyed;

		//----
		public static implicit operator bool( Object o ) => o != null && !o._destroyed;

		//----
		public static Object Instantiate( Object original, Vector3 position, Quaternion rotation )
		{
			var map		= new Dictionary<Object, Object>( );
			foreach( var t in ( (GameObject)original ).GetComponentsInChildren<Transform>( true ) )
			{
				// Clones keep the source's name and get no Awake, unlike Unity, whose Instantiate
				// appends "(Clone)" to the root's name and calls Awake on the new scripts.
				var go				= (GameObject)t.gameObject.MemberwiseClone( );
				map[ t.gameObject ]	= go;
				go._components		= t.gameObject._components.ConvertAll( c => (Component)( map[ c ] = (Component)c.MemberwiseClone( ) ) );
				GameObject._all.Add( go );
			}

			foreach( var o in map.Values )
				foreach( var f in o.GetType( ).GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic ) )
					if( f.GetValue( o ) is Object v && map.TryGetValue( v, out var c ) )
						f.SetValue( o, c );
					else if( f.GetValue( o ) is Object[] a )
					{
						a	= (Object[])a.Clone( );
						for( int i = 0; i < a.Length; i++ )
							if( a[ i ] != null && map.TryGetValue( a[ i ], out var e ) )
								a[ i ]	= e;
						f.SetValue( o, a );
					}

			var copy				= (GameObject)map[ original ];
			copy.transform.parent	= null;
			copy.transform.position	= position;
			copy.transform.rotation	= rotation;
			return copy;
		}

		//----
		public static void DestroyObject( Object o )
		{
			// Marks only this object destroyed, at once; Unity destroys its components and
			// children too, at the end of the frame.
			o._destroyed	= true;
			GameObject._all.Remove( o as GameObject );
		}
	}

	/// <summary>A scene object: its components and children.</summary>
	public class GameObject : Object
	{
		internal static List<GameObject>	_all		= new( );
		internal List<Component>			_components	= new( );
		public bool							activeSelf	= true;
		public Transform					transform	=> GetComponent<Transform>( );

		//----
		public GameObject( string name )
		{
			this.name	= name;
			_all.Add( this );
			AddComponent<Transform>( );
		}

		//----
		public void SetActive( bool value ) => activeSelf = value;

		//----
		public T AddComponent<T>( ) where T : Component, new( )
		{
			var c	= new T { gameObject = this };
			_components.Add( c );
			( c as MonoBehaviour )?.Send( "Awake" );
			return c;
		}

		//----
		public T GetComponent<T>( ) => _components.OfType<T>( ).FirstOrDefault( );

		//----
		public T GetComponentInChildren<T>( ) => GetComponentsInChildren<T>( ).FirstOrDefault( );

		//----
		public T[] GetComponentsInChildren<T>( bool includeInactive = false )
		{
			if( !activeSelf && !includeInactive )
				return new T[ 0 ];

			return _components.OfType<T>( ).Concat( transform.Cast<Transform>( ).SelectMany( t => t.gameObject.GetComponentsInChildren<T>( includeInactive ) ) ).ToArray( );
		}
	}

	/// <summary>Base of what sits on a GameObject.</summary>
	public class Component : Object
	{
		public GameObject	gameObject;
		public Transform	transform	=> gameObject.transform;

		//----
		public T GetComponent<T>( ) => gameObject.GetComponent<T>( );
	}

	/// <summary>A component that can be switched off.</summary>
	public class Behaviour : Component
	{
		public bool	enabled	= true;
	}

	/// <summary>A script; Awake and Update are called by name, as Unity does.</summary>
	public class MonoBehaviour : Behaviour
	{
		//----
		internal void Send( string message ) => GetType( ).GetMethod( message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic )?.Invoke( this, null );
	}

	/// <summary>A data asset.</summary>
	public class ScriptableObject : Object
	{
	}

	/// <summary>Place and parent; enumerates the children.</summary>
	public class Transform : Component, IEnumerable
	{
		public Transform	parent;
		public Vector3		position;
		public Quaternion	rotation;

		//----
		public IEnumerator GetEnumerator( ) => GameObject._all.Select( g => g.transform ).Where( t => t.parent == this ).GetEnumerator( );
	}

	/// <summary>A position.</summary>
	public struct Vector3
	{
	}

	/// <summary>A rotation.</summary>
	public struct Quaternion
	{
	}

	/// <summary>An RGBA colour.</summary>
	public record struct Color( float r, float g, float b, float a )
	{
		public static Color	white	=> new( 1, 1, 1, 1 );
		public static Color	green	=> new( 0, 1, 0, 1 );
		public static Color	red		=> new( 1, 0, 0, 1 );
	}

	/// <summary>A physics body.</summary>
	public class Rigidbody : Component
	{
		public float	mass	= 1;
	}

	/// <summary>A sound player.</summary>
	public class AudioSource : Behaviour
	{
		public float	volume	= 1;
	}

	/// <summary>A wheel.</summary>
	public class WheelCollider : Component
	{
		public JointSpring	suspensionSpring;
	}

	/// <summary>A joint's spring.</summary>
	public struct JointSpring
	{
		public float	spring, damper;
	}

	/// <summary>Math helpers.</summary>
	public static class Mathf
	{
		//----
		public static int Abs( int value ) => Math.Abs( value );

		//----
		public static int RoundToInt( float f ) => (int)Math.Round( f );
	}

	/// <summary>The frame clock; RunFrame is the host's call for one frame.</summary>
	public static class Time
	{
		public static float	deltaTime;

		//----
		public static void RunFrame( float deltaTime )
		{
			Time.deltaTime	= deltaTime;
			// Only each object's own activeSelf is checked, so children of an inactive object
			// still get Update, and Start is never sent; Unity skips them and calls Start first.
			foreach( var b in GameObject._all.Where( g => g.activeSelf ).SelectMany( g => g._components.OfType<MonoBehaviour>( ) ).ToList( ) )
				if( b && b.enabled )
					b.Send( "Update" );
		}
	}

	/// <summary>The running program.</summary>
	public static class Application
	{
		public static string		persistentDataPath	= Directory.CreateTempSubdirectory( ).FullName;
		public static event Action	quitting;

		//----
		public static void Quit( ) => quitting?.Invoke( );
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>Scene loading; remembers the scene asked for.</summary>
	public static class SceneManager
	{
		/// <summary>
		/// LoadScene only records the name; Unity would load that scene and unload the current one.
		/// </summary>
		public static string	loadedSceneName;

		//----
		public static void LoadScene( string sceneName ) => loadedSceneName = sceneName;
	}
}
