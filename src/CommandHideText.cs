/*
 * Script command that hides the text window numbered by its first argument and continues without
 * waiting.
 */
using System;

public class CommandHideText : ScriptCommandBase
{
    public override Int32 ID
    {
        get { return (Int32)COMMAND_ID.HideText; }
    }

    public override AdvDefines.eCommandResult Exec(ScriptCommandEvents events)
    {
        var no = this.IntegerArgs[0];   //テキスト情報番号
        events.HideTextWindowEvents(no);
        return AdvDefines.eCommandResult.None;
    }
}
