// Stand-in for NGUI, the UI kit: the widgets, button, toggle and volume tween the menu uses; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>A drawn widget's tint.</summary>
public class UIWidget : MonoBehaviour
{
	public Color	color	= Color.white;
}

/// <summary>A text.</summary>
public class UILabel : UIWidget
{
	public string	text	= string.Empty;
}

/// <summary>A sprite.</summary>
public class UISprite : UIWidget
{
	public string	spriteName;
}

/// <summary>Runs onClick when clicked while enabled.</summary>
public class UIButton : MonoBehaviour
{
	public List<EventDelegate>	onClick		= new( );
	public bool					isEnabled	= true;

	//----
	public void UpdateColor( bool instant ) => GetComponent<UIWidget>( ).color = isEnabled ? Color.white : new Color( .5f, .5f, .5f, 1 );

	//----
	public void OnClick( )
	{
		if( isEnabled )
			EventDelegate.Execute( onClick );
	}
}

/// <summary>A change sets current and runs onChange; switching one on switches off the rest of its group.</summary>
public class UIToggle : MonoBehaviour
{
	public static UIToggle		current;
	public int					group;
	public List<EventDelegate>	onChange	= new( );
	bool						_value;

	//----
	public bool value
	{
		get => _value;
		set
		{
			if( _value == value )
				return;

			_value	= value;
			if( value && group != 0 )
				foreach( var t in GameObject._all.Select( g => g.GetComponent<UIToggle>( ) ).Where( t => t && t != this && t.group == group ).ToList( ) )
					t.value	= false;

			current	= this;
			EventDelegate.Execute( onChange );
		}
	}
}

/// <summary>A widget's callback.</summary>
public class EventDelegate
{
	public delegate void Callback( );
	Callback	_callback;

	//----
	public EventDelegate( Callback call ) => _callback = call;

	//----
	public static void Execute( List<EventDelegate> list ) => list.ForEach( d => d._callback( ) );
}

/// <summary>Fades the AudioSource beside it; in reverse from to (factor 1) down to from (factor 0).</summary>
public class TweenVolume : MonoBehaviour
{
	public float		from, to = 1, duration = 1, tweenFactor;
	public AudioSource	audioSource	=> GetComponent<AudioSource>( );

	//----
	public void PlayReverse( ) => enabled = true;

	//----
	void Update( )
	{
		tweenFactor			= Math.Max( tweenFactor - Time.deltaTime / duration, 0 );
		audioSource.volume	= from + ( to - from ) * tweenFactor;
		enabled				= tweenFactor > 0;
	}
}
