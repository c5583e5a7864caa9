using System;
using UnityEngine;

/// <summary>A vehicle upgrade: changes to engine, gearbox and fuel tank, and its prerequisite.</summary>
public class UpgradeProperties : ScriptableObject
{
	public string				Name;
	public UpgradeProperties	DependsOn;
	public EngineData			Engine;
	public GearboxData			Gearbox;
	public float				FuelTank;
}

/// <summary>A gearbox: gear ratios counting reverse and neutral, final drive and shift time.</summary>
[Serializable]
public class GearboxData
{
	public float[]	Gears;
	public float	FinalDrive;
	public float	ShiftTime;
}
