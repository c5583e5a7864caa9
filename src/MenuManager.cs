/*
 * Shows one menu sheet at a time. ActivateSheet hides the current sheet and activates the new one;
 * unless instant, it starts a fade whose time Update counts down by frame time before calling
 * OnFadeInCompleted. While a fade runs, every further request returns false and changes nothing.
 */
using UnityEngine;

/// <summary>Switches the menu sheets, one fade at a time, and holds the notification and funds label.</summary>
public class MenuManager : MonoBehaviour
{
	public static MenuManager	Instance;
	public Notification			Notification;
	public UILabel				FundsLabel;

	private MenuSheet			_current;
	private MenuSheet			_fading;
	private float				_fadeTime;

	//----
	void Awake( )
	{
		Instance	= this;
	}

	//----
	public bool ActivateSheet( MenuSheet sheet, bool instant, float fadeTime )
	{
		if( _fading )
			return false;

		if( _current )
			_current.gameObject.SetActive( false );

		_current	= sheet;
		sheet.ActivateSheet( );
		if( instant )
			return true;

		_fading		= sheet;
		_fadeTime	= fadeTime;
		sheet.OnFadeInStarted( );
		return true;
	}

	//----
	void Update( )
	{
		if( !_fading || ( _fadeTime -= Time.deltaTime ) > 0 )
			return;

		var sheet	= _fading;
		_fading		= null;
		sheet.OnFadeInCompleted( );
	}
}
