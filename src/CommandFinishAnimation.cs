/*
 * Script command that ends the animation pattern at a position through FinAnimEvents and waits
 * until that event calls back, which resumes the engine.
 */
using System;

public class CommandFinishAnimation : ScriptCommandBase
{
    public override Int32 ID
    {
        get { return (Int32)COMMAND_ID.FinishAnimation; }
    }

    public override AdvDefines.eCommandResult Exec(ScriptCommandEvents events)
    {
        var id = IntegerArgs[0];   //アニメーションパターン
        var pos = IntegerArgs[1];  //位置
        events.FinAnimEvents(id, pos, () => FinishAnim());
        return AdvDefines.eCommandResult.Wait;
    }
    private void FinishAnim()
    {
        mWaitCommandCallback();
    }
}
