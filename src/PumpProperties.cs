using UnityEngine;

/// <summary>A pump: litres per second and prerequisite.</summary>
public class PumpProperties : ScriptableObject
{
	public string			Name;
	public float			LPS;
	public PumpProperties	DependsOn;
}
