/*
 * Script command that starts a screen fade-in with the speed and colour numbers from its arguments
 * and returns Wait; FadeManager's completion resumes the engine through FinishFadeIn.
 */
using System;
using UnityEngine;

public class CommandFadeIn : ScriptCommandBase
{
    public override Int32 ID
    {
        get { return (Int32)COMMAND_ID.FadeIn; }
    }

    public override AdvDefines.eCommandResult Exec(ScriptCommandEvents events)
    {
        var speedNo = IntegerArgs[0]; //Fade速度 1～3
        var color = IntegerArgs[1];   //色 0:black, 1:white 2:sepia
        var fadeColor = AbstractManager<AdvScriptManager>.GetInstance().GetFadeColor(color);
        // The speed number is cast directly to FadeManager.FadeSpeed, so script values must match
        // that enum's values.
        AbstractManager<FadeManager>.GetInstance().StartFadeIn(
            fadeColor,
            (FadeManager.FadeSpeed)speedNo,
            () => FinishFadeIn());

        AdvDefines.eCommandResult holdLevel = AdvDefines.eCommandResult.Wait;
        return holdLevel;
    }

    private void FinishFadeIn()
    {
        mWaitCommandCallback();
    }
}
