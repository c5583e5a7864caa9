/*
 * Fills the garage LCD from a vehicle's properties and drivetrain: peak power and torque from its
 * torque curve, gear count, fires, pump power and mileage. If either argument is missing it shows
 * placeholder dashes instead.
 */
using UnityEngine;

public class LCDVehicle : MonoBehaviour
{
	public UILabel	VehicleName;
	public UILabel	EnginePower;
	public UILabel	Property1;
	public UILabel	Property2;
	public UILabel	Property3;
	public UILabel	Property4;
	public UILabel	Mileage;

	//--------------------------------------------------------------------------------
	public void SetVehicle( VehicleProperties vp, Drivetrain drive )
	{
		if( vp && drive )
		{
			int power, torque, rpm;
			TorqueCurveData[]	tcurve		= vp.GetTorqueCurve( );
			EngineData.GetMaxPower( tcurve, out power, out rpm );

			VehicleName.text	= vp.Name;
			EnginePower.text	= power + "HP";
			// rpm is overwritten here; only the power and torque values are displayed.
			EngineData.GetMaxTorque( tcurve, out torque, out rpm );
			Property1.text		= torque + "Nm";
			Property2.text		= ( drive.gearRatios.Length - 2 ).ToString( ) + " gears";

			Property3.text		= vp.Fires.ToString( ) + ( vp.Fires == 1 ? " fire" : " fires" );
			Property4.text		= vp.GetPumpPower( ).ToString( ) + " LPS";
			// Mileage is divided by 1000 for the kilometre figure.
			Mileage.text		= ( vp.Mileage / 1000 ).ToString( ) + " km";
		}
		else
		{
			VehicleName.text	= "-";
			EnginePower.text	= "-hp";
			Property1.text		= string.Empty;
			Property2.text		= string.Empty;
			Property3.text		= string.Empty;
			Property4.text		= string.Empty;
			Mileage.text		= "-km";
		}
	}
}
