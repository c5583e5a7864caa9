using UnityEngine;

/// <summary>Values attached to a GameObject.</summary>
public class Tag : MonoBehaviour
{
	public int		IntValue;
	public Object	ObjectValue;
}
