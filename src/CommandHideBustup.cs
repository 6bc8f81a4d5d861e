/*
 * Script command that hides a character's bust-up. A second argument of 0 passes an empty callback
 * and continues at once; any other value waits until the hide finishes and resumes the engine.
 */
using System;
public class CommandHideBustup : ScriptCommandBase
{

    public override Int32 ID
    {
        get { return (Int32)COMMAND_ID.HideBustup; }
    }

    public override AdvDefines.eCommandResult Exec(ScriptCommandEvents events)
    {
        var charId = IntegerArgs[0];   //キャラID
        var isRemain = IntegerArgs[1];
        if (isRemain == 0)
        {
            events.HideBustupEvents(charId, () => { });
            return AdvDefines.eCommandResult.None;
        }
        else
        {
            events.HideBustupEvents(charId, () => Finish());
            return AdvDefines.eCommandResult.Wait;
        }
    }

    private void Finish()
    {
        mWaitCommandCallback();
    }
}
