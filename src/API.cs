/*
 * Posts form requests and parks each reply task with its callback; each frame, Update hands
 * finished replies to their callbacks as APIResponse objects, which parse the JSON or keep a
 * connection error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>Posts requests to the game server; each reply reaches its callback on the frame loop.</summary>
public class API : MonoBehaviour
{
	public static API		Instance;
	public string			URL;

	private static HttpClient	_client		= new( );
	private List<(Task<string> reply, Action<APIResponse> callback)>	_pending	= new( );

	//----
	void Awake( )
	{
		Instance	= this;
	}

	//----
	public void SendRequest( string page, Dictionary<string, object> fields, Action<APIResponse> callback )
	{
		var form	= new FormUrlEncodedContent( fields.Select( f => KeyValuePair.Create( f.Key, f.Value.ToString( ) ) ) );
		// An error status throws inside the continuation, so the task faults and APIResponse keeps
		// "errConnection".
		var reply	= _client.PostAsync( URL + page, form ).ContinueWith( t => t.Result.EnsureSuccessStatusCode( ).Content.ReadAsStringAsync( ) ).Unwrap( );
		_pending.Add( ( reply, callback ) );
	}

	//----
	void Update( )
	{
		// FindAll returns a copy, so removing entries inside the loop is allowed.
		foreach( var p in _pending.FindAll( p => p.reply.IsCompleted ) )
		{
			_pending.Remove( p );
			p.callback( new APIResponse( p.reply ) );
		}
	}
}

/// <summary>A server reply: its JSON object and error, or the error of a lost connection.</summary>
public class APIResponse
{
	public Dictionary<string, object>	Dict	= new( );
	/// <summary>
	/// Kept when the reply task failed, since the constructor then returns early.
	/// </summary>
	public string						Error	= "errConnection";

	//----
	public APIResponse( Task<string> reply )
	{
		if( !reply.IsCompletedSuccessfully )
			return;

		Dict	= JsonConvert.DeserializeObject<Dictionary<string, object>>( reply.Result );
		// Without a string "error" entry, Error becomes null, which counts as success.
		Error	= Dict.GetValueOrDefault( "error" ) as string;
	}

	//----
	public bool IsResponseSuccess( )
	{
		return Error == null;
	}
}

/// <summary>Helpers for reading server replies.</summary>
public static class SSTools
{
	//----
	public static int GetDictInt( string key, Dictionary<string, object> dict )
	{
		// A missing key yields 0.
		return dict.TryGetValue( key, out var value ) ? Convert.ToInt32( value ) : 0;
	}
}
