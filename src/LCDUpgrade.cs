/*
 * Describes an upgrade on three labels: its name, a comma-joined summary of its engine, gearbox
 * and fuel-tank effects, and its prerequisite; a null upgrade clears them.
 */
using UnityEngine;

public class LCDUpgrade : MonoBehaviour
{
	public UILabel	Property1;
	public UILabel	Property2;
	public UILabel	Property3;

	//--------------------------------------------------------------------------------
	public void Set( UpgradeProperties p, VehicleProperties vp )
	{
		if( p )
		{
			Property1.text			= p.Name;
			Property2.text			= GetDescription( p, vp );

			if( p.DependsOn != null )
				Property3.text			= "Requires '" + p.DependsOn.Name + "'";
			else
				Property3.text			= string.Empty;
		}
		else
		{
			Property1.text		= string.Empty;
			Property2.text		= string.Empty;
			Property3.text		= string.Empty;
		}
	}

	//--------------------------------------------------------------------------------
	private string GetDescription( UpgradeProperties p, VehicleProperties vp )
	{
		string desc		= string.Empty;

		if( p.Engine != null )
		{
			if( p.Engine.TorqueCurve != null )
			{
				int rpm, power;
				// Peak power and its RPM come from the upgrade's own torque curve; a plus sign is
				// prefixed only for positive power.
				EngineData.GetMaxPower( p.Engine.TorqueCurve, out power, out rpm );
				if( power > 0 )
					desc			+= "+";

				desc			+= power.ToString( ) + " HP";
				desc			+= " @" + rpm.ToString( ) + "RPM";
			}

			if( p.Engine.FuelConsumption != 0f )
			{
				if( desc.Length > 0 )
					desc			+= ", ";

				if( p.Engine.FuelConsumption > 0 )
					desc			+= "+";
				else
					desc			+= "-";

				// Shown relative to the vehicle's base consumption: -0.5 against 2.0 rounds to
				// -25, printed as "-25% fuel consumption".
				desc			+= Mathf.Abs( Mathf.RoundToInt( ( p.Engine.FuelConsumption * 100f / vp.Engine.FuelConsumption ) ) ).ToString( ) + "% fuel consumption";
			}
		}

		if( p.Gearbox != null )
		{
			if( p.Gearbox.Gears.Length > 2 )
			{
				if( desc.Length > 0 )
					desc			+= ", ";

				// Two entries of the gear array are not counted, so seven entries read "5 gears";
				// LCDVehicle counts the same way.
				desc			+= ( p.Gearbox.Gears.Length - 2 ).ToString( ) + " gears";
			}

			// Final drive and shift time are always listed for a gearbox, even when no gear count
			// was added.
			if( desc.Length > 0 )
				desc			+= ", ";

			desc			+= p.Gearbox.FinalDrive.ToString( );
			desc			+= " final drive, " + p.Gearbox.ShiftTime.ToString( ) + " shift time";
		}

		if( p.FuelTank != 0f )
		{
			if( desc.Length > 0 )
				desc			+= ", ";

			desc			+= "+" + p.FuelTank.ToString( ) + "L";
		}

		return desc;
	}
}
