/*
 * Script command 26 shows background graphic -2 when argument 0 is 1 and deletes it otherwise,
 * returning None either way.
 */
using UnityEngine;


class CommandViewFilter : ScriptCommandBase
{
	public override int ID
	{ 
		get { return 26; }
	}

	public override AdvDefines.eCommandResult Exec( ScriptCommandEvents events )
	{
		int onoff = IntegerArgs[0];
		
		if( onoff == 1 )
		{
			events.CreateBGEvents( -2, -1, false, delegate {	mWaitCommandCallback();	} );
		}
		else
		{
			events.DeleteBGEvents( -2 );
		}
		return AdvDefines.eCommandResult.None;
	}
}
