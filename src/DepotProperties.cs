using UnityEngine;

/// <summary>A depot mod: its price, the fires that unlock it, its burn speed bonus and prerequisite.</summary>
public class DepotProperties : ScriptableObject
{
	public int				ID;
	public string			Name;
	public string			SpriteName;
	public int				Price;
	public int				UnlockValue;
	public string			IAPId;
	public float			BurnModifier;
	public bool				Owned;
	public DepotProperties	DependsOn;
}
