/*
 * Runs each input line on the scene until it ends or input runs out.
 */
using System;

var scene	= new MenuScene( );
string line;
while( !scene.Ended && ( line = Console.ReadLine( ) ) != null )
	Console.Write( scene.Run( line ) );
