/*
 * Shows a depot mod on three labels: its name, its burn modifier as a percentage (0.25 gives "+25%
 * burn speed") and its prerequisite, clearing all three for a null mod.
 */
using UnityEngine;

public class LCDFurnace : MonoBehaviour
{
	public UILabel	Property1;
	public UILabel	Property2;
	public UILabel	Property3;

	//--------------------------------------------------------------------------------
	public void SetDepotMod( DepotProperties p )
	{
		if( p )
		{
			Property1.text		= p.Name;
			Property2.text		= "+" + ( p.BurnModifier * 100f ).ToString( ) + "% burn speed";

			if( p.DependsOn )
			{
				Property3.text		= "Requires: " + p.DependsOn.Name;
			}
			else
			{
				Property3.text		= string.Empty;
			}
		}
		else
		{
			Property1.text		= string.Empty;
			Property2.text		= string.Empty;
			Property3.text		= string.Empty;
		}
	}
}
