/*
 * Script command that pauses the script for the length in its first argument, returning Wait until
 * the manager's Sleep callback resumes the engine.
 */
using System;

/// <summary>
/// ポーズコマンドの実装
/// </summary>
public class CommandSleep : ScriptCommandBase
{
    public override Int32 ID
    {
        get { return (Int32)COMMAND_ID.Sleep; }
    }

    public override AdvDefines.eCommandResult Exec(ScriptCommandEvents events)
    {
        AbstractManager<AdvScriptManager>.GetInstance().Sleep(IntegerArgs[0],SleepFinishedHandler);
        return AdvDefines.eCommandResult.Wait;
    }

    private void SleepFinishedHandler()
    {
        mWaitCommandCallback();
    }
}
