// Stand-ins for the camera path package (the camera is the renderer's) and the car physics package.
using UnityEngine;

/// <summary>Plays a camera path.</summary>
public class CameraPathAnimator : MonoBehaviour
{
	public float	animationDuration	= 1;
	public bool		isPlaying;

	//----
	public void PlayForward( ) => isPlaying = true;
}

/// <summary>A vehicle's drivetrain.</summary>
public class Drivetrain : MonoBehaviour
{
	public bool		canStall;
	public float[]	gearRatios;
}
