/*
 * Script command that plays a sound by number and continues at once; Read also registers that
 * number in the manager's used-sound list while the script is parsed.
 */
using System;


class CommandPlaySound : ScriptCommandBase
{
    public override Int32 ID
    {
        get { return (Int32)COMMAND_ID.PlaySound; }
    }

    public override Int32 Read(String[] strs)
    {
        IntegerArgs = new System.Collections.Generic.List<int>();
        for(int i = 1; i < strs.Length; i ++)
        {
            // int.Parse throws on a non-numeric token, unlike the base Read, which skips them;
            // index 0 holds the command kind.
            var str = int.Parse(strs[i]);
            IntegerArgs.Add(str);
            // The first argument is the sound number that Exec later plays as IntegerArgs[0].
            if (i == 1)
            {
                AbstractManager<AdvScriptManager>.GetInstance().AddUseSoundList(str);
            }
        }

        return 1;
    }

    public override AdvDefines.eCommandResult Exec(ScriptCommandEvents events)
    {
        AbstractManager<AdvScriptManager>.GetInstance().PlaySound(IntegerArgs[0], true);
        return AdvDefines.eCommandResult.None;
    }
}
