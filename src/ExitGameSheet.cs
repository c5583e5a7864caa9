/*
 * Shuts the game down behind a fade: as the fade-in starts it plays the menu volume tween in
 * reverse from the current volume over one second and silences depot sounds, then quits once the
 * fade-in finishes.
 */
using UnityEngine;

public class ExitGameSheet : MenuSheet
{
	public TweenVolume MenuVolume;
	public DepotConfigurator	DepConf;

	//--------------------------------------------------------------------------------
	public override void OnFadeInCompleted( )
	{
		base.OnFadeInCompleted( );
		Application.Quit( );
	}

	//--------------------------------------------------------------------------------
	public override void OnFadeInStarted( )
	{
		base.OnFadeInStarted( );
		MenuVolume.to		= MenuVolume.audioSource.volume;

		MenuVolume.duration	= 1f;
		MenuVolume.PlayReverse( );

		DepConf.SetSoundVolume( 0f );
	}
}
