/// <summary>Garage sub-sheet for the spawned vehicle's wheels.</summary>
public class WheelsSheet : MenuSheet
{
	public VehicleInputManager	VIM;
}
