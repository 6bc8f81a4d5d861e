/*
 * Script command that shows an emotional icon over a character and plays the icon's sound,
 * continuing without waiting.
 */
using System;
using System.Collections.Generic;

public class CommandShowEmotionalIcon : ScriptCommandBase
{
    public override Int32 ID
    {
        get { return (Int32)COMMAND_ID.ShowEmotionalIcon; }
    }

    /// <summary>
    /// Parses like the base Read, skipping non-numeric tokens, but also registers the token at strs
    /// index 3 as a used sound.
    /// </summary>
    public override Int32 Read(String[] strs)
    {
        int chk = strs.Length;
        this.IntegerArgs = new List<int>();
        for (int i = 1; i < chk; i++)
        {
            int param;
            if (Int32.TryParse(strs[i], out param))
            {
                IntegerArgs.Add(param);
                // strs[3] is the third argument, which becomes IntegerArgs[2], the sound Exec
                // plays, only if the two before it parsed; a skipped token shifts later indexes.
                if (i == 3)
                {
                    AbstractManager<AdvScriptManager>.GetInstance().AddUseSoundList(param);
                }
            }
        }

        return 1;
    }

    public override AdvDefines.eCommandResult Exec(ScriptCommandEvents events)
    {
        var charId = IntegerArgs[0];   //キャラID
        var icon = IntegerArgs[1];  //アイコンID
        var soundIconId = IntegerArgs[2];//アイコン用サウンドID
        events.EmontionalIconEvents(charId, icon);
        AbstractManager<AdvScriptManager>.GetInstance().PlaySound(soundIconId, true);
        return AdvDefines.eCommandResult.None;
    }
}
