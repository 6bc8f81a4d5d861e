/*
 * Script command that removes the CG on the layer given by its first argument and continues
 * without waiting.
 */
using System;

public class CommandDeleteCG : ScriptCommandBase
{
    public override Int32 ID
    {
        get { return (Int32)COMMAND_ID.DeleteCG; }
    }

    public override AdvDefines.eCommandResult Exec(ScriptCommandEvents events)
    {
        var no = this.IntegerArgs[0];   //レイヤー番号
        events.DeleteBGEvents(no);
        return AdvDefines.eCommandResult.None;
    }
}
