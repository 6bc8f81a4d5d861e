/*
 * Script command that shows a character's bust-up. Read queues the character and pose for download
 * while the script is parsed, and Exec decides whether the engine waits.
 */
using System;

public class CommandShowBustup : ScriptCommandBase
{
    public override Int32 ID
    {
        get { return (Int32)COMMAND_ID.ShowBustup; }
    }

    public override Int32 Read(String[] strs)
    {
        // The base Read fills IntegerArgs and skips non-numeric tokens; indexes 0 and 2 are then
        // read, so fewer than three numeric arguments throws.
        base.Read(strs);

        //ダウンロードリスト追加
        AbstractManager<AdvScriptManager>.GetInstance().AddDownloadBustup(IntegerArgs[0], IntegerArgs[2]);

        return 1;
    }

    public override AdvDefines.eCommandResult Exec(ScriptCommandEvents events)
    {
        var charId = IntegerArgs[0];   //キャラID
        var posType = IntegerArgs[2];  //表情パターン
        var posNo = IntegerArgs[3];  //位置指定
        var isWait = true;
        // The fifth argument is optional: when absent the command waits, 1 waits, and any other
        // value continues.
        if (IntegerArgs.Count >= 5)
        {
            isWait = IntegerArgs[4] == 1;
        }
        //待たない指定でも、同じ位置に同じキャラが表示中なら待つ
        if (!isWait)
        {
            // With a fifth argument of 0, the command still waits if the same character is already
            // shown at posNo.
            var bustupSide = AbstractManager<AdvScriptManager>.GetInstance().GetNowBustup(posNo);
            isWait = bustupSide == charId;
        }
        if(isWait)
        {
            events.ShowBustupEvents(charId, posType, posNo, Finish);
            return AdvDefines.eCommandResult.Wait;
        }
        else
        {
            // A null callback is passed when the engine doesn't wait.
            events.ShowBustupEvents(charId, posType, posNo, null);
            return AdvDefines.eCommandResult.None;
        }
    }

    private void Finish()
    {
        // The handler is set only after Exec returns Wait, so the call is skipped when none is
        // set.
        if (mWaitCommandCallback != null)
        {
            mWaitCommandCallback();
        }
    }
}
