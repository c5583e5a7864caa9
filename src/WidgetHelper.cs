using UnityEngine;

/// <summary>The widgets of a GameObject, for scripts to reach.</summary>
public class WidgetHelper : MonoBehaviour
{
	public UIWidget[]	Widgets;
}
