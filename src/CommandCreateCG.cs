/*
 * Script command that shows CG number chno on layer no through CreateBGEvents; a third argument of
 * 1 returns Wait, so the engine pauses until the event's callback resumes it, and any other value
 * continues at once.
 */
using System;

public class CommandCreateCG : ScriptCommandBase
{
    public override Int32 ID
    {
        get { return (Int32)COMMAND_ID.CreateCG; }
    }

    public override AdvDefines.eCommandResult Exec(ScriptCommandEvents events)
    {
        var chno = this.IntegerArgs[0];    //CG番号
        var no = this.IntegerArgs[1];      //レイヤー番号
        var fadein = this.IntegerArgs[2] == 1; //フェードしてから表示する
        AdvDefines.eCommandResult holdLevel = fadein ? AdvDefines.eCommandResult.Wait : AdvDefines.eCommandResult.None;
        events.CreateBGEvents(chno, no, fadein, ()=>mWaitCommandCallback());
        return holdLevel;
    }
}
