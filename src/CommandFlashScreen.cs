/*
 * Script command that flashes the screen with the alpha from its first argument and waits until
 * the flash's completion resumes the engine.
 */
using System;

public class CommandFlashScreen : ScriptCommandBase
{
    public override Int32 ID
    {
        get { return (Int32)COMMAND_ID.FlashScreen; }
    }

    public override AdvDefines.eCommandResult Exec(ScriptCommandEvents events)
    {
        var alpha = IntegerArgs[0];
        AbstractManager<AdvScriptManager>.GetInstance().Flash(alpha, () => FinishFlash());
        return AdvDefines.eCommandResult.Wait;
    }
    private void FinishFlash()
    {
        mWaitCommandCallback();
    }
}
