using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>The player's profile on this device; saved as JSON with the IDs of the owned depot mods.</summary>
public class LocalData : MonoBehaviour
{
	public static LocalData	Instance;
	public Profile			ActiveProfile;
	public int				Funds;
	public int				Fires;
	public int				VehicleID;
	public float			SoundFxVolume;

	//----
	void Awake( )
	{
		Instance	= this;
	}

	//----
	public void Save( GameData data )
	{
		var owned	= data.DepotMods.Where( m => m.Owned ).Select( m => m.ID );
		var json	= JsonConvert.SerializeObject( new { ActiveProfile.ID, Funds, Fires, VehicleID, SoundFxVolume, DepotMods = owned } );
		File.WriteAllText( Path.Combine( Application.persistentDataPath, "profile.json" ), json );
	}
}

/// <summary>The signed-in profile.</summary>
[Serializable]
public class Profile
{
	public int	ID;
}
