using System;
using UnityEngine;

/// <summary>The game's depot mods and vehicles, looked up by ID.</summary>
public class GameData : MonoBehaviour
{
	public static GameData		Instance;
	public DepotProperties[]	DepotMods;
	public VehicleProperties[]	Vehicles;

	//----
	void Awake( )
	{
		Instance	= this;
	}

	//----
	public DepotProperties GetDepotMod( int id )
	{
		return Array.Find( DepotMods, m => m.ID == id );
	}

	//----
	public VehicleProperties GetVehicle( int id )
	{
		return Array.Find( Vehicles, v => v.ID == id );
	}
}
