/*
 * Leaves the menu for gameplay: as the fade-in starts it plays the menu volume tween in reverse
 * over one second and silences depot sounds, then loads the "Levelloader" scene when the fade-in
 * completes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadLevelSheet : MenuSheet
{
	public TweenVolume	MenuVolume;
	public DepotConfigurator	DepConf;

	//--------------------------------------------------------------------------------
	public override void OnFadeInCompleted( )
	{
		base.OnFadeInCompleted( );

		SceneManager.LoadScene( "Levelloader" );
	}

	//--------------------------------------------------------------------------------
	public override void OnFadeInStarted( )
	{
		base.OnFadeInStarted( );
		MenuVolume.duration	= 1f;
		MenuVolume.PlayReverse( );

		DepConf.SetSoundVolume( 0f );
	}
}
