using UnityEngine;

/// <summary>Shows a message on its label: green for success, red otherwise.</summary>
public class Notification : MonoBehaviour
{
	//----
	public void Add( string text, bool success )
	{
		var label	= GetComponent<UILabel>( );
		label.text	= text;
		label.color	= success ? Color.green : Color.red;
	}
}
