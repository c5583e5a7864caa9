using UnityEngine;

/// <summary>The depot: shows the object of each owned mod (in the mods' order) and sets the sound volume.</summary>
public class DepotConfigurator : MonoBehaviour
{
	public GameObject[]	DepotObjects;

	//----
	public void SetProperties( DepotProperties[] mods )
	{
		for( int i = 0; i < mods.Length; i++ )
			DepotObjects[ i ].SetActive( mods[ i ].Owned );
	}

	//----
	public void SetSoundVolume( float volume )
	{
		foreach( var source in gameObject.GetComponentsInChildren<AudioSource>( true ) )
			source.volume	= volume;
	}
}
