/*
 * Script command that starts a looping animation at a position with an empty callback and
 * continues at once.
 */
using System;

public class CommandPlayAnimation : ScriptCommandBase
{
    /// <summary>
    /// Gives names to the IntegerArgs indexes 0, 1 and 2.
    /// </summary>
    private enum ArgIndex
    {
        Id,
        Position,
        Wait
    }

    public override Int32 ID
    {
        get { return (Int32)COMMAND_ID.StartAnimation; }
    }

    public override AdvDefines.eCommandResult Exec(ScriptCommandEvents events)
    {
        var isLoop = true;
        var position = IntegerArgs[(int)ArgIndex.Position];   //位置
        events.PlayAnimEvents(IntegerArgs[(int)ArgIndex.Id], isLoop, position ,() => { });
        return AdvDefines.eCommandResult.None;
    }
    private void FinishAnim()
    {
        mWaitCommandCallback();
    }
}
