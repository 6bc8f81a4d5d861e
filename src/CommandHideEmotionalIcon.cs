/*
 * Script command that hides a character's emotional icon by passing -1 as the icon id, then
 * continues at once.
 */
using System;

public class CommandHideEmotionalIcon : ScriptCommandBase
{

    public override Int32 ID
    {
        get { return (Int32)COMMAND_ID.HideEmotionalIcon; }
    }

    public override AdvDefines.eCommandResult Exec(ScriptCommandEvents events)
    {
        var charId = IntegerArgs[0];   //キャラID
        events.EmontionalIconEvents(charId, -1);
        return AdvDefines.eCommandResult.None;
    }
}
