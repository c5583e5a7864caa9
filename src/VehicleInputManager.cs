/*
 * Holds a live vehicle's exterior and interior objects and its dirt. SetProperties copies the
 * stored dirt, and SetSuspensionProperties gives each active child wheel a spring and damper
 * scaled by mass.
 */
using UnityEngine;

/// <summary>A live vehicle: its exterior and interior objects, dirt and suspension.</summary>
public class VehicleInputManager : MonoBehaviour
{
	public GameObject[]	ExteriorObjects;
	public GameObject[]	InteriorObjects;
	public float		Dirt;

	//----
	public void SetProperties( VehicleProperties vp )
	{
		Dirt	= vp.Dirt;
	}

	//----
	public void SetSuspensionProperties( float mass, float damperFactor, float springFactor )
	{
		foreach( var wheel in gameObject.GetComponentsInChildren<WheelCollider>( ) )
			wheel.suspensionSpring	= new JointSpring { spring = mass * springFactor, damper = mass * damperFactor };
	}
}
