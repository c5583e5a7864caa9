/*
 * Drives a MenuScene through text commands and checks either the returned report or the scene's
 * state. The tests cover the depot display and buying, failed purchases, the garage display copy
 * and LCDs, refused fades, reset and wash, and the exit and play fades. Each test gets its own
 * instance, so each has a fresh scene.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Each job through the example's scene, then the rules the jobs rest on.</summary>
public class JobTests
{
	MenuScene	_scene	= new( );

	//----
	string Run( string commands ) => commands.Split( '|' ).Select( _scene.Run ).ToList( ).Last( );

	//----
	UISprite Sprite( int mod ) => (UISprite)_scene.Depot.DepotMods[ mod ].GetComponent<WidgetHelper>( ).Widgets[ 0 ];

	//----
	[Theory]
	[InlineData( "depot", "BuySellBtn: Owned\nProperty1: Fire Grate\nProperty2: +10% burn speed\n" )]
	[InlineData( "depot|mod 4", "Locked: $500 needed\nN" )]
	[InlineData( "depot|mod 5", "Locked: Unlocks the Golden Furnace\nBuyIAP:" )]
	[InlineData( "depot|mod 2|buy", "Notification: You bought 'Bellows'\nFunds: $700\n" )]
	[InlineData( "garage", "Pumper\nEnginePower: 169HP\nProperty1: 400Nm\nProperty2: 5 gears\nProperty3: 1 fire\nProperty4: 50 LPS\nMileage: 12 km\n" )]
	[InlineData( "pumps|pump 2", "Property1: Main Pump\nProperty2: +40 LPS\nProperty3: Requires 'Hose Reel'\n" )]
	[InlineData( "pumps|pump 2|pump 0", "Property1: \nProperty2: \nProperty3: \n" )]
	[InlineData( "upgrades|upgrade 2", "Property1: Six-speed Box\nProperty2: 6 gears, 4.1 final drive, 0.3 shift time\nProperty3: Requires 'Turbo'\n" )]
	[InlineData( "upgrades|upgrade 1", "+22 HP @4000RPM, +10% fuel consumption\n" )]
	[InlineData( "upgrades|upgrade 3", "Property2: +50L\n" )]
	[InlineData( "upgrades|upgrade 4", "Property2: -15% fuel consumption\n" )]
	[InlineData( "upgrades|upgrade 4|upgrade 0", "Property1: \nProperty2: \nProperty3: \n" )]
	public void CommandShows( string commands, string shown )
	{
		// Each expected text is a substring of the report. Bellows at $300 leaves 1000 - 300 =
		// $700; Heat Exchanger at $1500 is $500 over the funds; 169HP is 4000 × 300 / 7121
		// rounded.
		Assert.Contains( shown, Run( commands ) );
	}

	//----
	[Fact]
	public void DepotShowsModsOwnedBuyableOrPadlocked( )
	{
		// Expects the owned Fire Grate green, the buyable Bellows white, and Blast Burner
		// padlocked while its prerequisite is unowned; the depot volume is expected to equal
		// SoundFxVolume, .8.
		Run( "depot" );
		Assert.Equal( ( "Grate", "Bellows", "Padlock", Color.green, Color.white ), ( Sprite( 0 ).spriteName, Sprite( 1 ).spriteName, Sprite( 2 ).spriteName, Sprite( 0 ).color, Sprite( 1 ).color ) );
		Assert.Equal( .8f, _scene.DepConf.GetComponent<AudioSource>( ).volume );
	}

	//----
	[Fact]
	public void LockShowsFiresBeforeFunds( )
	{
		// Blast Burner needs 10 fires against 7 owned, 3 short, and $600 against $100, so the
		// button is expected disabled; with $1000, Bellows (5 fires, $300) unlocks.
		_scene.Local.Funds	= 100;
		Assert.Contains( "$600\nBuySellBtn: Buy\nProperty1: Blast Burner\nProperty2: +50% burn speed\nProperty3: Requires: Bellows\nLocked: 3 fires, $600\nN", Run( "depot|mod 3" ) );
		Assert.False( _scene.Depot.BuySellBtn.isEnabled );
		_scene.Local.Funds	= 1000;
		Assert.DoesNotContain( "Locked", Run( "mod 2" ) );
		Assert.True( _scene.Depot.BuySellBtn.isEnabled );
	}

	//----
	[Fact]
	public void BuyTakesFundsFromServerOwnsModAndSaves( )
	{
		// Local funds rise to 5000 but the server holds 1000, so $700 shows the server's reply
		// wins. The direct click skips Run's buy wait, so "mod 1" repeats until a notification
		// shows.
		Run( "depot|mod 2" );
		_scene.Local.Funds	= 5000;
		_scene.Depot.BuySellBtn.OnClick( );
		while( Run( "mod 1" ).Contains( "Notification: \n" ) );
		Assert.True( _scene.Local.Funds == 700 && _scene.DepConf.DepotObjects[ 1 ].activeSelf && Sprite( 2 ).spriteName == "Burner" );
		Assert.Equal( "{\"ID\":1,\"Funds\":700,\"Fires\":7,\"VehicleID\":1,\"SoundFxVolume\":0.8,\"DepotMods\":[1,2]}",
			File.ReadAllText( Path.Combine( Application.persistentDataPath, "profile.json" ) ) );
	}

	//----
	[Fact]
	public void FailedBuyKeepsFundsAndMod( )
	{
		// Server funds 100 against the $300 price, a removed price that the server answers with
		// errNoItem, and a stopped server; each fault is expected to leave $1000 and Bellows
		// unowned.
		foreach( var (fault, message) in new (Action<GameServer>, string)[] { ( s => s.Funds[ 1 ] = 100, "Not enough funds!" ),
			( s => s.Prices.Remove( 2 ), "Transaction failed, please try again later!" ), ( s => s.Stop( ), "Transaction failed, please try again later!" ) } )
		{
			_scene	= new( );
			Run( "depot|mod 2" );
			fault( _scene.Server );
			Assert.Contains( "Notification: " + message + "\nFunds: $1000\n", Run( "buy" ) );
			Assert.False( _scene.Local.Funds != 1000 || _scene.Data.GetDepotMod( 2 ).Owned );
		}
	}

	//----
	[Fact]
	public void GarageSpawnsDisplayCopyOfPrefab( )
	{
		// Expects the prefab's ladder still active while the copy hides its objects, disables its
		// input and can stall, and springs of 8000 × 1.1 and 8000 × 0.9.
		Run( "garage" );
		var vim		= _scene.Garage.VIM;
		Assert.True( _scene.Data.GetVehicle( 1 ).Prefab.GetComponent<VehicleInputManager>( ).ExteriorObjects[ 0 ].activeSelf && vim.GetComponent<Drivetrain>( ).canStall );
		Assert.False( vim.enabled || vim.ExteriorObjects[ 0 ].activeSelf || vim.InteriorObjects[ 0 ].activeSelf );
		Assert.All( vim.gameObject.GetComponentsInChildren<WheelCollider>( ), w => Assert.Equal( new JointSpring { spring = 8800, damper = 7200 }, w.suspensionSpring ) );
		EngineData.GetMaxTorque( _scene.Data.GetVehicle( 1 ).GetTorqueCurve( ), out _, out int rpm );
		Assert.Equal( 2000, rpm );
	}

	//----
	[Fact]
	public void GarageWithUnknownVehicleSpawnsNothing( )
	{
		// VehicleID 9 matches no vehicle, so GetVehicle gives null and the name is expected empty.
		_scene.Local.VehicleID	= 9;
		Assert.Contains( "VehicleName: \n", Run( "garage" ) );
		_scene.Garage.LCD.SetVehicle( null, null );
		Assert.Matches( "VehicleName: -\nEnginePower: -hp\n(.*: \n){4}Mileage: -km\n", Run( "garage" ) );
	}

	//----
	[Fact]
	public void GarageButtonsOpenTheirSheets( )
	{
		// Each word is expected to open its capitalised sheet, e.g. powertrain to PowertrainSheet;
		// Run's 3 s of frames let each fade end before the next click.
		foreach( var word in new[] { "garage", "vehicles", "powertrain", "pumps", "upgrades", "paints", "wheels", "accessories" } )
			Assert.StartsWith( char.ToUpper( word[ 0 ] ) + word[ 1.. ] + "Sheet\n", Run( word ) );

		var garage	= _scene.Garage;
		Assert.True( garage.Wheels.VIM == garage.VIM && garage.Paints.VIM == garage.VIM && garage.Accessories.VIM == garage.VIM && garage.ToWheelsAnim.isPlaying && garage.ToAccessoriesAnim.isPlaying );
	}

	//----
	[Fact]
	public void SheetRefusedWhileFadeRuns( )
	{
		// No frame runs between the two calls, so the first fade is still running and the wheels
		// request is expected to be refused.
		Run( "garage" );
		_scene.Garage.OnPaints( );
		_scene.Garage.OnWheels( );
		Assert.False( _scene.Garage.ToWheelsAnim.isPlaying || _scene.Garage.Wheels.gameObject.activeSelf );
	}

	//----
	[Fact]
	public void ResetPutsStoredPropertiesBack( )
	{
		Run( "garage" );
		_scene.Garage.VIM.Dirt	= 0;
		Run( "reset" );
		Assert.Equal( .6f, _scene.Garage.VIM.Dirt );
	}

	//----
	[Fact]
	public void WashCleansStoredAndLiveVehicle( )
	{
		Run( "garage|wash" );
		Assert.Equal( ( 1f, 1f ), ( _scene.Data.GetVehicle( 1 ).Dirt, _scene.Garage.VIM.Dirt ) );
	}

	//----
	[Fact]
	public void ExitFadesMusicOverOneSecondThenQuits( )
	{
		// The exit button is clicked directly and frames are stepped by hand. After 0.5 s the
		// music is expected at .4, the depot silent and no quit yet; the quit is expected after a
		// further 0.5 s.
		_scene.Buttons[ "exit" ].OnClick( );
		Time.RunFrame( .5f );
		Assert.Equal( ( .4f, 0f, false ), ( _scene.Music.audioSource.volume, _scene.DepConf.GetComponent<AudioSource>( ).volume, _scene.Quit ) );
		Time.RunFrame( .5f );
		Assert.True( _scene.Quit );
	}

	//----
	[Fact]
	public void PlayFadesAudioThenLoadsLevelloader( )
	{
		Assert.EndsWith( "Scene loaded: Levelloader\n", Run( "play" ) );
		Assert.Equal( ( 0f, 0f ), ( _scene.Music.audioSource.volume, _scene.DepConf.GetComponent<AudioSource>( ).volume ) );
	}
}
