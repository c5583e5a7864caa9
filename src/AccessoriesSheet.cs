/// <summary>Garage sub-sheet for the spawned vehicle's accessories.</summary>
public class AccessoriesSheet : MenuSheet
{
	public VehicleInputManager	VIM;
}
