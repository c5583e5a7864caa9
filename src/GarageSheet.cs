/*
 * Shows the player's selected vehicle as a static display model and routes the garage's buttons to
 * sub-sheets. SpawnVehicle instantiates the vehicle prefab at VehicleSpawnLocation with input and
 * its exterior and interior objects switched off. SetProperties then pushes the stored
 * VehicleProperties into the model and the LCD. The wheels, paints and accessories sheets are
 * handed the model's VehicleInputManager before activation, and the camera path plays only when
 * the manager accepts the sheet switch. _spawnedid tracks which vehicle ID is on display so
 * repeated fades do not respawn it.
 */
using UnityEngine;

public class GarageSheet : SSMenuSheet
{
	public LCDVehicle	LCD;
	public MenuSheet	VehiclesSheet;
	public MenuSheet	Pumps;
	public MenuSheet	PowerTrain;
	public MenuSheet	Upgrades;
	public WheelsSheet	Wheels;
	public PaintsSheet	Paints;
	public AccessoriesSheet	Accessories;
	public Transform	VehicleSpawnLocation;
	public CameraPathAnimator ToWheelsAnim;
	public CameraPathAnimator ToAccessoriesAnim;

	//--------------------------------------------------------------------------------
	public VehicleInputManager VIM
	{
		get
		{
			return _activeVehicle.GetComponent<VehicleInputManager>( );
		}
	}

	private GameObject	_activeVehicle;
	/// <summary>
	/// -1 until the first SpawnVehicle call.
	/// </summary>
	private int			_spawnedid		= -1;

	//--------------------------------------------------------------------------------
	public void SpawnVehicle( int id )
	{
		if( _spawnedid == id )
			return;

		if( _activeVehicle )
			GameObject.DestroyObject( _activeVehicle );

		_activeVehicle			= null;

		VehicleProperties vp	= _data.GetVehicle( id );
		// The ID is recorded even when no properties exist, so a repeat call with the same unknown
		// ID returns early and leaves no vehicle.
		_spawnedid				= id;

		if( vp == null )
			return;

		_activeVehicle			= (GameObject)GameObject.Instantiate(
					vp.Prefab,
					VehicleSpawnLocation.position,
					VehicleSpawnLocation.rotation );

		VehicleInputManager vim		= _activeVehicle.GetComponent<VehicleInputManager>( );
		// The model is for display only: input is disabled and interior and exterior objects are
		// hidden.
		vim.enabled					= false;

		foreach( GameObject go in vim.ExteriorObjects )
			go.SetActive( false );

		foreach( GameObject go in vim.InteriorObjects )
			go.SetActive( false );

		Drivetrain drive	= _activeVehicle.GetComponent<Drivetrain>( );
		drive.canStall		= true;

		SetProperties( vp );
		vim.SetSuspensionProperties( vim.GetComponent<Rigidbody>( ).mass, .9f, 1.1f );
	}

	//--------------------------------------------------------------------------------
	public void OnVehicles( )
	{
		_manager.ActivateSheet( VehiclesSheet, false, .6f );
	}

	//--------------------------------------------------------------------------------
	public void OnPowertrain( )
	{
		_manager.ActivateSheet( PowerTrain, false, .6f );
	}

	//--------------------------------------------------------------------------------
	public void OnPumps( )
	{
		_manager.ActivateSheet( Pumps, false, .6f );
	}

	//--------------------------------------------------------------------------------
	public void OnUpgrades( )
	{
		_manager.ActivateSheet( Upgrades, false, .6f );
	}

	//--------------------------------------------------------------------------------
	public void OnWheels( )
	{
		Wheels.VIM		= _activeVehicle.GetComponent<VehicleInputManager>( );
		// The sheet switch takes as long as the camera path, which plays only if ActivateSheet
		// reports success.
		if( _manager.ActivateSheet( Wheels, false, ToWheelsAnim.animationDuration ) )
			ToWheelsAnim.PlayForward( );
	}

	//--------------------------------------------------------------------------------
	public void OnPaints( )
	{
		Paints.VIM		= _activeVehicle.GetComponent<VehicleInputManager>( );
		_manager.ActivateSheet( Paints, false, 1f );
	}

	//--------------------------------------------------------------------------------
	public void OnAccessories( )
	{
		Accessories.VIM		= _activeVehicle.GetComponent<VehicleInputManager>( );
		if( _manager.ActivateSheet( Accessories, false, ToAccessoriesAnim.animationDuration ) )
			ToAccessoriesAnim.PlayForward( );
	}

	//--------------------------------------------------------------------------------
	public void ResetProperties( )
	{
		// Reapplies the stored properties of the displayed vehicle to the model, replacing any
		// values set on it since.
		VehicleProperties vp	= _data.GetVehicle( _spawnedid );
		SetProperties( vp );
	}

	//--------------------------------------------------------------------------------
	private void SetProperties( VehicleProperties vp )
	{
		if( _activeVehicle == null )
			return;

		if( vp == null )
			return;

		Drivetrain drive			= _activeVehicle.GetComponent<Drivetrain>( );
		VehicleInputManager vim		= _activeVehicle.GetComponent<VehicleInputManager>( );

		vim.SetProperties( vp );

		if( LCD )
			LCD.SetVehicle( vp, drive );
	}

	//--------------------------------------------------------------------------------
	public override void OnFadeInStarted( )
	{
		base.OnFadeInStarted( );

		// When the ID is unchanged SpawnVehicle returns early, so the SetProperties call below is
		// what refreshes the existing model.
		SpawnVehicle( _local.VehicleID );
		VehicleProperties vp	= _data.GetVehicle( _spawnedid );

		if( _activeVehicle != null && vp != null )
		{
			SetProperties( vp );
		}
	}

	//--------------------------------------------------------------------------------
	public void WashVehicle( )
	{
		VehicleInputManager vim			= _activeVehicle.GetComponent<VehicleInputManager>( );

		VehicleProperties vp	= _data.GetVehicle( _spawnedid );
		// Dirt is set on both the stored properties and the model so the two stay in step.
		vp.Dirt					= 1f;

		vim.Dirt				= 1f;
	}
}
