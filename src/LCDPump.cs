/*
 * Shows a pump's name, its LPS value with a plus sign and its required predecessor on three
 * labels, or blanks all three when given null.
 */
using UnityEngine;

public class LCDPump : MonoBehaviour
{
	public UILabel	Property1;
	public UILabel	Property2;
	public UILabel	Property3;

	//--------------------------------------------------------------------------------
	public void SetPump( PumpProperties p )
	{
		if( p )
		{
			Property1.text		= p.Name;
			Property2.text		= "+" + p.LPS.ToString( ) + " LPS";

			if( p.DependsOn != null )
			{
				Property3.text		= "Requires '" + p.DependsOn.Name + "'";
			}
			else
				Property3.text		= string.Empty;
		}
		else
		{
			Property1.text		= string.Empty;
			Property2.text		= string.Empty;
			Property3.text		= string.Empty;
		}
	}
}
