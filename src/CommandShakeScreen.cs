/*
 * Script command that shakes the camera in a direction and waits until the shake's completion
 * resumes the engine.
 */
using System;

public class CommandShakeScreen : ScriptCommandBase
{
    public override Int32 ID
    {
        get { return (Int32)COMMAND_ID.ShakeScreen; }
    }

    public override AdvDefines.eCommandResult Exec(ScriptCommandEvents events)
    {
        var type = IntegerArgs[1]; //揺らす方向
        // Converts frames to seconds at 60 per second: an argument of 30 gives 0.5.
        var time = IntegerArgs[0] / 60f; //揺らす時間[フレーム]XX
        var interval = IntegerArgs[2]; //揺らす間隔[フレーム]
        events.ShakeCameraEvents(type, interval, time,()=>ShakeFinish());
        return AdvDefines.eCommandResult.Wait;
    }

    private void ShakeFinish()
    {
        mWaitCommandCallback();
    }
}
