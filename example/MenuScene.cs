/*
 * Builds a complete menu scene without drawing anything. It holds a local GameServer on a free
 * loopback port, the profile and game data, a pumper prefab, upgrades, and the menu sheets, whose
 * labels and buttons are wired by name. Run takes one command line and acts on it: it clicks a
 * registered button, selects a depot mod toggle, or shows a pump or upgrade on its LCD. It then
 * steps frames and reports the active sheet's labels, the notification and the funds. The
 * constructor resets the static scene name and hooks Application.quitting, so each new scene
 * starts not ended.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;

/// <summary>The menu scene as the editor builds it; Run takes a click, runs its frames and tells what is shown.</summary>
public class MenuScene
{
	public GameServer					Server;
	public LocalData					Local;
	public GameData						Data;
	public DepotConfigurator			DepConf;
	public DepotSheet					Depot;
	public GarageSheet					Garage;
	public TweenVolume					Music;
	/// <summary>
	/// Every button made by Button, keyed by its word; Run tries a command's first word here before
	/// any other command, and a repeated word would replace the earlier button.
	/// </summary>
	public Dictionary<string, UIButton>	Buttons		= new( );
	public bool							Quit;
	/// <summary>
	/// SceneManager.loadedSceneName is static and shared by every scene, which is why the
	/// constructor sets it back to null.
	/// </summary>
	public bool							Ended		=> Quit || SceneManager.loadedSceneName != null;

	private MenuManager					_manager;
	private List<MenuSheet>				_sheets		= new( );
	private UpgradeProperties[]			_upgrades;
	private LCDPump						_pumpLCD;
	private LCDUpgrade					_upgradeLCD;

	//----
	public MenuScene( )
	{
		// Port 0 lets the OS pick a free loopback port; the listener is stopped at once only to
		// release that port number for the HTTP server.
		var port			= new TcpListener( IPAddress.Loopback, 0 );
		port.Start( );
		string url			= "http://127.0.0.1:" + ( (IPEndPoint)port.LocalEndpoint ).Port;
		port.Stop( );
		Server				= new GameServer( url + "/" );
		// Profile 1 holds $1000 on the server as well as locally; the tests expect funds after a
		// purchase to follow the server, e.g. 1000 - 300 = 700 for Bellows.
		Server.Funds[ 1 ]	= 1000;
		SceneManager.loadedSceneName	= null;
		Application.quitting	+= ( ) => Quit = true;

		Add<API>( "API", null ).URL	= url;
		Local				= Add<LocalData>( "LocalData", null );
		Local.ActiveProfile	= new Profile { ID = 1 };
		Local.Funds			= 1000;
		Local.Fires			= 7;
		Local.VehicleID		= 1;
		Local.SoundFxVolume	= .8f;

		var grate		= new DepotProperties { ID = 1, Name = "Fire Grate", SpriteName = "Grate", Price = 200, BurnModifier = .1f, Owned = true };
		var bellows		= new DepotProperties { ID = 2, Name = "Bellows", SpriteName = "Bellows", Price = 300, UnlockValue = 5, BurnModifier = .25f, DependsOn = grate };
		Data			= Add<GameData>( "GameData", null );
		Data.DepotMods	= new[] { grate, bellows,
			new DepotProperties { ID = 3, Name = "Blast Burner", SpriteName = "Burner", Price = 600, UnlockValue = 10, BurnModifier = .5f, DependsOn = bellows },
			new DepotProperties { ID = 4, Name = "Heat Exchanger", SpriteName = "Exchanger", Price = 1500, BurnModifier = .75f },
			new DepotProperties { ID = 5, Name = "Golden Furnace", SpriteName = "Golden", Price = -1, IAPId = "golden_furnace", BurnModifier = 1 } };
		// Golden Furnace has price -1, so it gets no server price and a server buy of it would
		// answer errNoItem; its IAPId matches the store product below.
		foreach( var mod in Data.DepotMods.Where( m => m.Price >= 0 ) )
			Server.Prices[ mod.ID ]	= mod.Price;

		Add<IAPManager>( "IAPManager", null ).Products	= new[] { new Product { definition = new ProductDefinition { id = "golden_furnace" },
			metadata = new ProductMetadata { localizedDescription = "Unlocks the Golden Furnace" } } };

		var prefab		= new GameObject( "Pumper" );
		// The display copy's suspension is scaled by this mass: the tests expect spring 8800 and
		// damper 7200, that is 8000 × 1.1 and 8000 × 0.9.
		prefab.AddComponent<Rigidbody>( ).mass			= 8000;
		prefab.AddComponent<Drivetrain>( ).gearRatios	= new[] { -4f, 0, 4, 2.5f, 1.6f, 1.2f, 1 };
		var vim			= prefab.AddComponent<VehicleInputManager>( );
		vim.ExteriorObjects	= new[] { Obj( "Ladder", vim ) };
		vim.InteriorObjects	= new[] { Obj( "Driver", vim ) };
		for( int i = 0; i < 4; i++ )
			Add<WheelCollider>( "Wheel", vim );

		var hose		= new PumpProperties { Name = "Hose Reel", LPS = 10 };
		// The power peak is 4000 × 300 / 7121 ≈ 168.5, rounded to 169 HP; the torque peak is 400
		// Nm at 2000 RPM; pump power is 10 + 40 = 50 LPS.
		Data.Vehicles	= new[] { new VehicleProperties { ID = 1, Name = "Pumper", Prefab = prefab, Fires = 1, Mileage = 12345, Dirt = .6f,
			Engine = new EngineData { TorqueCurve = Curve( 1000, 300, 2000, 400, 3000, 380, 4000, 300 ), FuelConsumption = 20 },
			Pumps = new[] { hose, new PumpProperties { Name = "Main Pump", LPS = 40, DependsOn = hose } } } };

		// Turbo's own curve peaks at 4000 × 40 / 7121 ≈ 22 HP, and its 2 on the base 20
		// consumption is +10%; Eco Tune's -3 gives -15%.
		var turbo		= new UpgradeProperties { Name = "Turbo", Engine = new EngineData { TorqueCurve = Curve( 2000, 50, 4000, 40 ), FuelConsumption = 2 } };
		_upgrades		= new[] { turbo,
			new UpgradeProperties { Name = "Six-speed Box", DependsOn = turbo, Gearbox = new GearboxData { Gears = new float[ 8 ], FinalDrive = 4.1f, ShiftTime = .3f } },
			new UpgradeProperties { Name = "Long-range Tank", FuelTank = 50 },
			new UpgradeProperties { Name = "Eco Tune", Engine = new EngineData { FuelConsumption = -3 } } };

		_manager				= Add<MenuManager>( "MenuManager", null );
		_manager.Notification	= Add<UILabel>( "Notification", null ).gameObject.AddComponent<Notification>( );
		_manager.FundsLabel		= Add<UILabel>( "Funds", null );
		_manager.FundsLabel.text	= "$1000";

		// The menu music starts disabled, so its tween does nothing until PlayReverse; from then
		// on each frame lowers tweenFactor by deltaTime / duration and sets the volume from it.
		Music					= Add<AudioSource>( "MenuMusic", null ).gameObject.AddComponent<TweenVolume>( );
		Music.audioSource.volume	= .8f;
		Music.duration			= 2;
		Music.tweenFactor		= 1;
		Music.enabled			= false;

		// The depot carries an AudioSource for SetSoundVolume to reach; it has one child per mod
		// in the mods' order, and SetProperties shows only the owned Fire Grate.
		DepConf					= Add<AudioSource>( "Depot", null ).gameObject.AddComponent<DepotConfigurator>( );
		DepConf.DepotObjects	= Data.DepotMods.Select( m => Obj( m.Name, DepConf ) ).ToArray( );
		DepConf.SetProperties( Data.DepotMods );

		Depot					= Labels( Sheet<DepotSheet>( "DepotSheet" ) );
		Depot.DepConf			= DepConf;
		Depot.OwnedColor		= Color.green;
		Depot.DepotMods			= new GameObject[ Data.DepotMods.Length ];
		// All toggles share group 1. Switching one on first switches off any other that is on,
		// which runs that toggle's OnDepotModSelected, and only then runs its own call with
		// UIToggle.current set to it. Setting an already-on toggle runs nothing.
		for( int i = 0; i < Depot.DepotMods.Length; i++ )
		{
			var mod				= Depot.DepotMods[ i ]	= Obj( "Mod", Depot );
			mod.AddComponent<Tag>( ).IntValue			= Data.DepotMods[ i ].ID;
			mod.AddComponent<WidgetHelper>( ).Widgets	= new[] { Add<UISprite>( "Sprite", mod.transform ) };
			var toggle			= mod.AddComponent<UIToggle>( );
			toggle.group		= 1;
			toggle.onChange.Add( new EventDelegate( Depot.OnDepotModSelected ) );
		}
		Depot.BuySellBtn		= Button( "buy", Depot, Depot.OnBuySellButton );
		// UpdateColor looks for a UIWidget on the button's own object, so the sprite goes there
		// and the label becomes a child.
		Depot.BuySellBtn.gameObject.AddComponent<UISprite>( );
		Add<UILabel>( "BuySellBtn", Depot.BuySellBtn );
		Depot.FurnaceInfo		= Labels( Add<LCDFurnace>( "FurnaceInfo", Depot ) );
		var locked				= Add<UILabel>( "Locked", Depot );
		locked.gameObject.AddComponent<WidgetHelper>( ).Widgets	= new[] { locked };
		Depot.Locked			= locked.gameObject;
		Depot.BuyIAP			= Add<UILabel>( "BuyIAP", Depot ).gameObject;

		Garage					= Sheet<GarageSheet>( "GarageSheet" );
		Garage.LCD				= Labels( Add<LCDVehicle>( "LCD", Garage ) );
		Garage.VehicleSpawnLocation	= Obj( "VehicleSpawnLocation", null ).transform;
		Garage.VehiclesSheet	= Sheet<MenuSheet>( "VehiclesSheet" );
		Garage.PowerTrain		= Sheet<MenuSheet>( "PowertrainSheet" );
		Garage.Pumps			= Sheet<MenuSheet>( "PumpsSheet" );
		Garage.Upgrades			= Sheet<MenuSheet>( "UpgradesSheet" );
		Garage.Wheels			= Sheet<WheelsSheet>( "WheelsSheet" );
		Garage.Paints			= Sheet<PaintsSheet>( "PaintsSheet" );
		Garage.Accessories		= Sheet<AccessoriesSheet>( "AccessoriesSheet" );
		Garage.ToWheelsAnim		= Add<CameraPathAnimator>( "ToWheelsAnim", null );
		Garage.ToAccessoriesAnim	= Add<CameraPathAnimator>( "ToAccessoriesAnim", null );
		_pumpLCD				= Labels( Add<LCDPump>( "LCD", Garage.Pumps ) );
		_upgradeLCD				= Labels( Add<LCDUpgrade>( "LCD", Garage.Upgrades ) );
		foreach( var (word, call) in new (string, EventDelegate.Callback)[] { ( "vehicles", Garage.OnVehicles ), ( "powertrain", Garage.OnPowertrain ),
			( "pumps", Garage.OnPumps ), ( "upgrades", Garage.OnUpgrades ), ( "paints", Garage.OnPaints ), ( "wheels", Garage.OnWheels ),
			( "accessories", Garage.OnAccessories ), ( "reset", Garage.ResetProperties ), ( "wash", Garage.WashVehicle ) } )
			Button( word, Garage, call );

		var exit				= Sheet<ExitGameSheet>( "ExitGameSheet" );
		var load				= Sheet<LoadLevelSheet>( "LoadLevelSheet" );
		exit.MenuVolume			= load.MenuVolume	= Music;
		exit.DepConf			= load.DepConf		= DepConf;
		foreach( var (word, sheet) in new (string, MenuSheet)[] { ( "depot", Depot ), ( "garage", Garage ), ( "play", load ), ( "exit", exit ) } )
			Button( word, null, ( ) => _manager.ActivateSheet( sheet, false, .6f ) );
	}

	//----
	public string Run( string line )
	{
		var word	= line.Split( ' ' );
		int n		= word.Length > 1 ? int.Parse( word[ 1 ] ) : 0;
		var note	= _manager.Notification.GetComponent<UILabel>( );
		var vehicle	= Data.GetVehicle( Local.VehicleID );
		// Decided before the click: only a buy on an enabled button waits for the server's reply.
		bool wait	= word[ 0 ] == "buy" && Depot.BuySellBtn.isEnabled;
		note.text	= string.Empty;

		// Button words take precedence. mod, pump and upgrade count n from 1, and 0 for pump or
		// upgrade passes null, which clears that LCD. A disabled button ignores the click, but the
		// frames still run.
		if( Buttons.TryGetValue( word[ 0 ], out var button ) )
			button.OnClick( );
		else if( word[ 0 ] == "mod" )
			Depot.DepotMods[ n - 1 ].GetComponent<UIToggle>( ).value	= true;
		else if( word[ 0 ] == "pump" )
			_pumpLCD.SetPump( n > 0 ? vehicle.Pumps[ n - 1 ] : null );
		else if( word[ 0 ] == "upgrade" )
			_upgradeLCD.Set( n > 0 ? _upgrades[ n - 1 ] : null, vehicle );
		else
			return "Unknown command: " + line + "\n";

		// Runs at least 30 frames of 0.1 s (3 s of game time, longer than the 0.6 s fades). A
		// waiting buy goes on until a notification appears, up to frame 10000.
		for( int i = 0; i < 30 || wait && note.text == string.Empty && i < 10000; i++ )
		{
			Time.RunFrame( .1f );
			Thread.Sleep( 1 );
		}

		var shown	= _sheets.Find( s => s.gameObject.activeSelf );
		var text	= ( shown ? shown.gameObject.name : "MainMenu" ) + "\n";
		foreach( var label in shown ? shown.gameObject.GetComponentsInChildren<UILabel>( ) : new UILabel[ 0 ] )
			text	+= label.gameObject.name + ": " + label.text + "\n";

		text		+= "Notification: " + note.text + "\nFunds: " + _manager.FundsLabel.text + "\n";
		if( Quit )
			text	+= "The game quit.\n";
		if( Ended && !Quit )
			text	+= "Scene loaded: " + SceneManager.loadedSceneName + "\n";
		return text;
	}

	//----
	private static GameObject Obj( string name, Component parent )
	{
		var go		= new GameObject( name );
		if( parent )
			go.transform.parent	= parent.transform;
		return go;
	}

	//----
	private static T Add<T>( string name, Component parent ) where T : Component, new( )
	{
		return Obj( name, parent ).AddComponent<T>( );
	}

	//----
	private T Sheet<T>( string name ) where T : MenuSheet, new( )
	{
		var sheet	= Add<T>( name, null );
		sheet.gameObject.SetActive( false );
		_sheets.Add( sheet );
		return sheet;
	}

	//----
	private static T Labels<T>( T owner ) where T : Component
	{
		// Each public UILabel field of T, inherited ones included, gets a child label named after
		// the field; that name is what Run prints, e.g. Property1.
		foreach( var field in typeof( T ).GetFields( ).Where( f => f.FieldType == typeof( UILabel ) ) )
			field.SetValue( owner, Add<UILabel>( field.Name, owner ) );
		return owner;
	}

	//----
	private UIButton Button( string word, Component parent, EventDelegate.Callback call )
	{
		var button	= Add<UIButton>( word, parent );
		button.onClick.Add( new EventDelegate( call ) );
		return Buttons[ word ] = button;
	}

	//----
	private static TorqueCurveData[] Curve( params float[] points )
	{
		// Numbers come as RPM, torque pairs: Curve( 2000, 50, 4000, 40 ) gives the points (2000,
		// 50) and (4000, 40).
		return points.Chunk( 2 ).Select( p => new TorqueCurveData { RPM = p[ 0 ], Torque = p[ 1 ] } ).ToArray( );
	}
}
