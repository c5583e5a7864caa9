/*
 * Lets the player browse depot mods and buy them through the server. On activation each mod
 * button's Tag is linked to its DepotProperties. OnDepotModSelected reads that link back to set
 * _current and to fill the buy panel and the furnace LCD. A purchase sends the current mod and
 * profile IDs to /buyitem/. The callback takes funds and ownership from the response, pushes all
 * mods to the DepotConfigurator, saves local data and redraws the panel and buttons;
 * UpdateBuySellInfo decides when the buy button is enabled again.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Purchasing;


public class DepotSheet : SSMenuSheet
{
	public DepotConfigurator	DepConf;
	public GameObject[]			DepotMods;
	public UIButton				BuySellBtn;
	public UILabel				ItemPrice;
	public Color				DefaultColor;
	public Color				OwnedColor;
	public LCDFurnace			FurnaceInfo;
	public UIButton				BurnerBtn;
	public GameObject			Locked;
	public GameObject			BuyIAP;

	/// <summary>
	/// Mod shown in the buy panel, set when a toggle turns on; the buy request and its callback
	/// both read it, so it is null until a mod has been selected.
	/// </summary>
	private DepotProperties		_current;

	//--------------------------------------------------------------------------------
	public override void ActivateSheet( )
	{
		base.ActivateSheet( );

		foreach( GameObject go in DepotMods )
		{
			var tag			= go.GetComponent<Tag>( );
			// Each button's Tag.IntValue holds the mod ID; the looked-up properties are cached in
			// ObjectValue for the selection handler and UpdateUpgradeButtons.
			var prop		= _data.GetDepotMod( tag.IntValue );
			tag.ObjectValue	= prop;
			UpdateButtonSprite( go, prop );
		}

		// Switches the first mod's toggle on so a mod is selected when the sheet opens;
		// OnDepotModSelected ignores toggles that turn off.
		DepotMods[ 0 ].GetComponent<UIToggle>( ).value = true;

		DepConf.SetSoundVolume( _local.SoundFxVolume );
	}

	//--------------------------------------------------------------------------------
	private void UpdateButtonSprite( GameObject go, DepotProperties p )
	{
		var wh			= go.GetComponent<WidgetHelper>( );
		var sprite		= wh.Widgets[ 0 ] as UISprite;

		// Owned mods keep their icon in OwnedColor, a mod whose prerequisite is not owned shows a
		// padlock, and anything else shows its icon in white.
		if( p.Owned )
		{
			sprite.spriteName	= p.SpriteName;
			sprite.color		= OwnedColor;
		}
		else if( p.DependsOn != null )
		{
			if( p.DependsOn.Owned )
			{
				sprite.spriteName	= p.SpriteName;
				sprite.color		= Color.white;
			}
			else
			{
				sprite.spriteName	= "Padlock";
				sprite.color		= Color.white;
			}
		}
		else
		{
			sprite.spriteName	= p.SpriteName;
			sprite.color		= Color.white;
		}
	}

	//--------------------------------------------------------------------------------
	private void UpdateUpgradeButtons( )
	{
		foreach( GameObject go in DepotMods )
		{
			var tag			= go.GetComponent<Tag>( );
			UpdateButtonSprite( go, tag.ObjectValue as DepotProperties );
		}
	}

	//--------------------------------------------------------------------------------
	public void OnDepotModSelected( )
	{
		UIToggle toggle		= UIToggle.current;

		if( toggle.value == true )
		{
			var tag				= toggle.GetComponent<Tag>( );
			_current			= tag.ObjectValue as DepotProperties;
			UpdateBuySellInfo( _current );

			FurnaceInfo.SetDepotMod( _current );
		}
	}

	//--------------------------------------------------------------------------------
	private void UpdateBuySellInfo( DepotProperties p )
	{
		// Locked if any of these holds: fires below UnlockValue, price above funds, a negative
		// price, or an unowned prerequisite.
		bool dependencyMissing	= p.DependsOn != null ? !p.DependsOn.Owned : false;

		bool locked				= ( p.UnlockValue > _local.Fires )
		||  ( p.Price > _local.Funds )
		||  ( p.Price < 0 )
		||  dependencyMissing;


		UILabel buttonLabel		= BuySellBtn.gameObject.GetComponentInChildren<UILabel>( );

		if( p.Owned )
		{
			buttonLabel.text		= "Owned";
			buttonLabel.color		= DefaultColor;

			ItemPrice.text			= string.Empty;
		}
		else
		{
			buttonLabel.text		= "Buy";
			buttonLabel.color		= Color.green;

			if( p.Price > 0 )
			{
				ItemPrice.text			= "$" + p.Price.ToString( );
			}
			else
			{
				ItemPrice.text			= string.Empty;
			}

			// setup the status message
			WidgetHelper wh			= Locked.GetComponent<WidgetHelper>( );

			// The status text shows only the first reason, checked in the same order. For example,
			// UnlockValue 10 with Fires 4 and Price 500 gives "6 fires, $500", while Price 800
			// with Funds 300 gives "$500 needed". A missing prerequisite on its own leaves the
			// text empty.
			if( p.UnlockValue > _local.Fires )
			{
				( wh.Widgets[ 0 ] as UILabel ).text = ( p.UnlockValue - _local.Fires ).ToString( ) + " fires, $" + p.Price;
			}
			else if( p.Price > _local.Funds )
			{
				( wh.Widgets[ 0 ] as UILabel ).text		= "$" + ( p.Price - _local.Funds ).ToString( ) + " needed";
			}
			else if( p.Price < 0 )
			{
				if( !string.IsNullOrEmpty( p.IAPId ) )
				{
					Product product		= IAPManager.Instance.GetProduct( p.IAPId );
					( wh.Widgets[ 0 ] as UILabel ).text		= product.metadata.localizedDescription;
				}
				else
				{
					( wh.Widgets[ 0 ] as UILabel ).text		= string.Empty;
				}
			}
			else
			{
				( wh.Widgets[ 0 ] as UILabel ).text		= string.Empty;
			}
		}

		BuyIAP.SetActive(  !string.IsNullOrEmpty( p.IAPId ) && !p.Owned );

		Locked.SetActive( locked && !p.Owned );
		

		// Buying is possible only for an unowned, unlocked mod; UpdateColor refreshes the button
		// tint after the change.
		BuySellBtn.isEnabled	= !p.Owned && !locked;
		BuySellBtn.UpdateColor( true );
	}
	
	//--------------------------------------------------------------------------------
	public void OnBuySellButton( )
	{
		// Disabled until the callback runs, so a second tap cannot send a duplicate request.
		BuySellBtn.isEnabled	= false;

		var kvps = new Dictionary<string, object>{
			 { "itemid",	_current.ID },
			{ "id",			_local.ActiveProfile.ID }};

		_api.SendRequest( "/buyitem/", kvps, BuyItemCallback );
	}


	//--------------------------------------------------------------------------------
	private void BuyItemCallback( APIResponse r )
	{
		if( r.IsResponseSuccess( ) )
		{
			// Funds and the bought item ID come from the server response rather than from
			// _current.
			_local.Funds							= SSTools.GetDictInt( "funds", r.Dict );

			int itemId								= SSTools.GetDictInt( "itemid", r.Dict );

			var depotProp							= _data.GetDepotMod( itemId );

			if( depotProp )
				depotProp.Owned							= true;

			// The panel shows the mod selected now, which the player may have switched meanwhile.
			DepConf.SetProperties( _data.DepotMods );
			_local.Save( _data );
			UpdateBuySellInfo( _current );
			UpdateUpgradeButtons( );

			_manager.Notification.Add( "You bought '" + depotProp.Name + "'", true );
			UpdateFunds( );
		}
		else
		{
			if( r.Error == "errNoFunds" )
				_manager.Notification.Add( "Not enough funds!", false );
			else
				_manager.Notification.Add( "Transaction failed, please try again later!", false );

			// Re-evaluates the panel, which re-enables the button if the mod is still affordable.
			UpdateBuySellInfo( _current );
		} 
	}

	//--------------------------------------------------------------------------------
	private void SellItemCallback( APIResponse r )
	{

	}
}
