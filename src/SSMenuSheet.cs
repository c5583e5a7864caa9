/// <summary>Menu sheet that reaches the menu manager, game data, local profile and server API.</summary>
public class SSMenuSheet : MenuSheet
{
	protected MenuManager	_manager;
	protected GameData		_data;
	protected LocalData		_local;
	protected API			_api;

	//----
	protected void Awake( )
	{
		_manager	= MenuManager.Instance;
		_data		= GameData.Instance;
		_local		= LocalData.Instance;
		_api		= API.Instance;
	}

	//----
	protected void UpdateFunds( )
	{
		_manager.FundsLabel.text	= "$" + _local.Funds;
	}
}
