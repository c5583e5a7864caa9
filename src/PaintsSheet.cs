/// <summary>Garage sub-sheet for the spawned vehicle's paints.</summary>
public class PaintsSheet : MenuSheet
{
	public VehicleInputManager	VIM;
}
