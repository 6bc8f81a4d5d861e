/*
 * Script command that fades out the current sound through FadeSound and continues at once.
 */
using System;

public class CommandStopSound : ScriptCommandBase
{
    public override Int32 ID
    {
        get { return (Int32)COMMAND_ID.StopSound; }
    }

    /// <summary>
    /// Reads no arguments, so IntegerArgs stays null; Exec never uses it.
    /// </summary>
    public override Int32 Read(String[] strs)
    {
        return 0;
    }

    public override AdvDefines.eCommandResult Exec(ScriptCommandEvents events)
    {
        AbstractManager<AdvScriptManager>.GetInstance().FadeSound();
        return AdvDefines.eCommandResult.None;
    }
}
