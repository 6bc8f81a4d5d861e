/*
 * Script command 2 parses window kind, direction, text, voice and wait, then plays the voice. It
 * shows the text in the full-screen window for kind 6 or in the normal window otherwise, and waits
 * until the window calls back.
 */
using System;
using UnityEngine;

public class CommandViewText : ScriptCommandBase
{
	private enum CommandArgs
	{
		Window,
		Direction,
		Text,
		Voice,
		Wait,
	}

	private enum WindowKind : int
	{
		Normal	=	1,
		Full	=	6,
	}

	public override int ID
	{ 
		get { return 2; }
	}

	public override int Read( string[] strs )
	{
		int	l = strs.Length;
		
		Args = new System.Collections.Generic.List<string>();
		IntegerArgs = new System.Collections.Generic.List<int>();

		// strs[0] is skipped, so argument i matches CommandArgs value i - 1.
		for( int i = 1 ; i < l ; i++ )
		{
			switch( i )
			{
				case (int)CommandArgs.Text + 1:
				{
					string	st = strs[i].Replace( INDENTION_TAG, "\n" );
					Args.Add( st );
					// This placeholder keeps IntegerArgs aligned with CommandArgs: fields window,
					// direction, text, voice, wait give window, direction, -1, voice, wait.
					IntegerArgs.Add( -1 );
				
					break;
				}

				case (int)CommandArgs.Voice + 1:
				{
					int	num = int.Parse( strs[i] );
					IntegerArgs.Add( num );
					// Voice ids are registered with the script manager while reading.
					AdvScriptManager.GetInstance().AddUseSoundList( num );
					break;
				}

				default:
				{
					int	num = int.Parse( strs[i] );
					IntegerArgs.Add( num );
					break;
				}
			}
		}
		return 1;
	}

	public override AdvDefines.eCommandResult Exec( ScriptCommandEvents events )
	{
		int	voiceId = IntegerArgs[(int)CommandArgs.Voice];
		AdvScriptManager.GetInstance().PlaySound( voiceId, true );

		if( IntegerArgs[(int)CommandArgs.Window] != (int)WindowKind.Full )
		{
			events.NomalScreenTextEvents( IntegerArgs[(int)CommandArgs.Direction], Args[0], delegate { TextFinish(); } );
		} 
		else
		{
			events.FullScreenTextEvents( IntegerArgs[(int)CommandArgs.Direction], Args[0], delegate { TextFinish(); } ); 
		}

		return AdvDefines.eCommandResult.Wait;
	}

	private void TextFinish()
	{
		OnWaitCommand();
	}
}
