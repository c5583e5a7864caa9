/*
 * Stored vehicle data: GetTorqueCurve returns the engine's curve, and GetPumpPower sums every
 * pump's LPS, e.g. 10 and 40 give 50.
 */
using System.Linq;
using UnityEngine;

/// <summary>A vehicle: its prefab, engine, pumps and stored state.</summary>
public class VehicleProperties : ScriptableObject
{
	public int				ID;
	public string			Name;
	public GameObject		Prefab;
	public EngineData		Engine;
	public PumpProperties[]	Pumps;
	public int				Fires;
	public int				Mileage;
	public float			Dirt;

	//----
	public TorqueCurveData[] GetTorqueCurve( )
	{
		return Engine.TorqueCurve;
	}

	//----
	public float GetPumpPower( )
	{
		return Pumps.Sum( p => p.LPS );
	}
}
