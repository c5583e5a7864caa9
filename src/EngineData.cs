using System;
using UnityEngine;

/// <summary>An engine's torque curve and fuel consumption, with the curve's peaks.</summary>
[Serializable]
public class EngineData
{
	public TorqueCurveData[]	TorqueCurve;
	public float				FuelConsumption;

	//----
	public static void GetMaxPower( TorqueCurveData[] curve, out int power, out int rpm )
	{
		GetMax( curve, p => p.Torque * p.RPM / 7121f, out power, out rpm );
	}

	//----
	public static void GetMaxTorque( TorqueCurveData[] curve, out int torque, out int rpm )
	{
		GetMax( curve, p => p.Torque, out torque, out rpm );
	}

	//----
	private static void GetMax( TorqueCurveData[] curve, Func<TorqueCurveData, float> value, out int max, out int rpm )
	{
		max	= rpm	= 0;
		for( int i = 0; i < curve.Length; i++ )
		{
			int v	= Mathf.RoundToInt( value( curve[ i ] ) );
			if( i == 0 || v > max )
			{
				max	= v;
				rpm	= Mathf.RoundToInt( curve[ i ].RPM );
			}
		}
	}
}

/// <summary>A point of a torque curve: torque in Nm at an RPM.</summary>
[Serializable]
public class TorqueCurveData
{
	public float	RPM;
	public float	Torque;
}
