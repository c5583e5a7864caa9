// Stand-in for the game server: POST /buyitem/ against the funds and prices its host hands it.
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Web;

/// <summary>Sells items against each profile's funds.</summary>
public class GameServer
{
	public Dictionary<int, int>	Funds		= new( );
	public Dictionary<int, int>	Prices		= new( );
	HttpListener				_listener	= new( );

	//----
	public GameServer( string prefix )
	{
		_listener.Prefixes.Add( prefix + "buyitem/" );
		_listener.Start( );
		_	= Serve( );
	}

	//----
	public void Stop( ) => _listener.Close( );

	//----
	async Task Serve( )
	{
		while( true )
		{
			var ctx		= await _listener.GetContextAsync( );
			var form	= HttpUtility.ParseQueryString( new StreamReader( ctx.Request.InputStream ).ReadToEnd( ) );
			ctx.Response.OutputStream.Write( Encoding.UTF8.GetBytes( BuyItem( int.Parse( form[ "itemid" ] ), int.Parse( form[ "id" ] ) ) ) );
			ctx.Response.Close( );
		}
	}

	//----
	string BuyItem( int item, int id )
	{
		if( !Prices.TryGetValue( item, out int price ) )
			return "{\"error\":\"errNoItem\"}";

		if( price > Funds.GetValueOrDefault( id ) )
			return "{\"error\":\"errNoFunds\"}";

		Funds[ id ]	-= price;
		return "{\"funds\":" + Funds[ id ] + ",\"itemid\":" + item + "}";
	}
}
