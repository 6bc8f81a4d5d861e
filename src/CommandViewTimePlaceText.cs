/*
 * Script command 4 shows strs[1], with INDENTION_TAG turned into newlines, in the under-screen
 * window at position 0.
 */
using System;
using UnityEngine;


public class CommandViewTimePlaceText : ScriptCommandBase
{
	public override int ID
	{ 
		get { return 4; }
	}

	public override int Read( string[] strs )
	{
		int	l = strs.Length;
		
		Args = new System.Collections.Generic.List<string>();
		
		string text = strs[1].Replace( INDENTION_TAG, "\n" );
		Args.Add( text );
				
		return 1;
	}

	public override AdvDefines.eCommandResult Exec( ScriptCommandEvents events )
	{
		events.UnderScreenTextEvents( 0, Args[0], delegate {} );
		// It returns None, so the script does not wait for the empty callback.
		return AdvDefines.eCommandResult.None;
	}
}
