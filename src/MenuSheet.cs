using UnityEngine;

/// <summary>Base of every menu sheet: shown by the menu manager, told when its fade in starts and completes.</summary>
public class MenuSheet : MonoBehaviour
{
	//----
	public virtual void ActivateSheet( )
	{
		gameObject.SetActive( true );
	}

	//----
	public virtual void OnFadeInStarted( )
	{
	}

	//----
	public virtual void OnFadeInCompleted( )
	{
	}
}
