/*
 * Parses scenario text into numbered subroutines of commands and runs them, pausing whenever a
 * command reports Wait. AnalizeSubroutine splits the text into scenes and lines, builds each
 * command through ScriptCommandFactory and stores each scene in EventDict under the id from its
 * "@EventNo=" line. ScriptEngineRunSubroutine picks a subroutine, resets its PhaseIndex and calls
 * Run, which executes commands in order. On Wait, Run pushes the subroutine onto the stack and
 * gives the command a callback that resumes it through FinishedWaitCommand.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// スクリプトエンジン
/// </summary>
public class ADVScriptEngine
{
    /// <summary>
    /// イベント番号の管理テーブル
    /// </summary>
    Dictionary<Int32, ScriptSubroutine> EventDict;

    /// <summary>
    /// サブルーチン用スタック
    /// </summary>
    Stack<ScriptSubroutine> mSubroutineStack;

    /// <summary>
    /// 実行用コマンドイベント
    /// </summary>
    readonly ScriptCommandEvents mEvents;


    /// <summary>
    /// 実行中のサブルーチン
    /// </summary>
    ScriptSubroutine mSubroutine;
    /// <summary>
    /// True from entering Run until a subroutine reaches its end, including while a wait command is
    /// pending, so ScriptEngineRunSubroutine won't start another event meanwhile.
    /// </summary>
    bool mIsRunning = false;
    /// <summary>
    /// Each "&lt;scene&gt;" marker splits the text into separate subroutines.
    /// </summary>
    String[] sceneSeparator = new String[] {"<scene>"};
    /// <summary>
    /// Once "\r" has been removed, lines are split on '\n' alone.
    /// </summary>
    char[] commandSeparator = new char[] { '\n' };

    /// <summary>
    /// 最後に実行するコマンド
    /// </summary>
    private ICommandBase waitCommand;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="events">実行用コマンドイベント</param>
    public ADVScriptEngine(ScriptCommandEvents events)
    {
        EventDict = new Dictionary<Int32, ScriptSubroutine>();
        mSubroutineStack = new Stack<ScriptSubroutine>();
        mEvents = events;
    }

    /// <summary>
    /// 実行中チェック用
    /// </summary>
    public bool IsRunning
    {
        get { return mIsRunning; }
    }

    /// <summary>
    /// イベントIDの取得
    /// </summary>
    /// <returns>イベントIDの配列</returns>
    public int[] GetEventIDs()
    {
        return EventDict.Keys.ToArray();
    }

    /// <summary>
    /// スクリプトエンジンに停止要請
    /// </summary>
    public void StopRunning()
    {
        // Only clears the flag, and Run's loop never reads it, so the effect is that the next
        // ScriptEngineRunSubroutine call may start an event even while a wait is pending.
        mIsRunning = false;
    }

    /// <summary>
    /// サブルーチンの解析
    /// </summary>
    /// <param name="str">サブルーチン</param>
    public void AnalizeSubroutine(String str)
    {
        // Declared outside the scene loop, so a scene without an @EventNo line reuses the previous
        // scene's id (0 for the first), and Dictionary.Add throws on a repeated id.
        Int32 id = 0;

        // Stripping "\r" makes CRLF text split the same way as LF text and keeps "\r" out of the
        // parsed numbers.
        str = str.Replace("\r", String.Empty);
        // RemoveEmptyEntries drops the empty piece in front of a leading "<scene>" marker.
        String[] splitScenes = str.Split(sceneSeparator, StringSplitOptions.RemoveEmptyEntries);

        for (int i = 0; i < splitScenes.Length; i ++)
        {
            List<string> scripts = splitScenes[i].Split(commandSeparator, StringSplitOptions.RemoveEmptyEntries).ToList();

            ScriptSubroutine routine = new ScriptSubroutine();
            routine.Commands = new List<ICommandBase>();

            for (int j = 0; j < scripts.Count; j++)
            {
                // Any line containing "//" anywhere is skipped whole, not just from the marker on.
                if (scripts[j].Contains("//"))
                {
                    continue;
                }

                if (scripts[j].Contains("@EventNo"))
                {
                    // "@EventNo=7" splits into "@EventNo" and "7", giving id 7; Int32.Parse throws
                    // when there is no '=' or the value is not a number.
                    String[] strs1 = scripts[j].Split(new char[] { '=' });
                    id = Int32.Parse(strs1[1]);
                }
                else
                {
                    // Commands are space-separated: the first token is the command kind, and the
                    // whole array goes to Read, which starts at index 1.
                    String[] strs2 = scripts[j].Split(new char[] { ' ' });
                    int kind = -1;
                    // Lines whose first token isn't an integer are ignored.
                    if (Int32.TryParse(strs2[0], out kind) == false)
                    {
                        continue;
                    }

                    ICommandBase cmd = ScriptCommandFactory.Create(kind);
                    cmd.Read(strs2);

                    //サブルーチンにつなげる
                    routine.Commands.Add(cmd);
                }
            }

            // Every scene is registered, even one with no commands.
            this.EventDict.Add(id, routine);
        }
    }

    /// <summary>
    /// サブルーチンを実行<br />
    /// 実行中ならサブルーチンをセットしない
    /// </summary>
    /// <param name="eventId">実行するサブルーチンの番号</param>
    /// <returns>指定したIDのサブルーチンを実行できるかの成否</returns>
    public bool ScriptEngineRunSubroutine(int eventId)
    {
        // Snapshot taken before the checks below, which may clear the flag.
        var isRunning = mIsRunning;
        if (this.EventDict == null)
        {
            mIsRunning = false;
            return false;
        }
        // An unknown id returns false and also clears the flag, even while a wait is pending.
        if (this.EventDict.ContainsKey(eventId) == false)
        {
            mIsRunning = false;
            return false;
        }
        // While busy, nothing is started but true is still returned, so true means only that the
        // id exists.
        if (isRunning == false)
        {
            mSubroutine = this.EventDict[eventId];
            // The subroutine object is shared with EventDict and keeps its index between runs, so
            // it is reset so the event replays from its first command.
            mSubroutine.PhaseIndex = 0;
            Run(mSubroutine);
        }

        return true;
    }

    /// <summary>
    /// サブルーチンを実行
    /// </summary>
    /// <param name="activeSubroutine">実行するサブルーチン</param>
    /// <returns>最後まで実行した場合true、待機コマンドで中断した場合false</returns>
    public bool Run(ScriptSubroutine activeSubroutine)
    {
        mIsRunning = true;

        //サブルーチンが終わるまで繰り返す
        while (activeSubroutine.PhaseIndex < activeSubroutine.Commands.Count)
        {
            //コマンドを取得
            var command = activeSubroutine.Commands[activeSubroutine.PhaseIndex];

            var result = command.Exec(mEvents);
            if (result == AdvDefines.eCommandResult.Wait)
            {
                // Advanced before pushing so that resuming starts at the next command instead of
                // re-running the wait command.
                activeSubroutine.PhaseIndex++;
                mSubroutineStack.Push(activeSubroutine);
                // The callback pops the suspended subroutine and continues Run from its saved
                // PhaseIndex.
                command.SetOnWaitEventHandler(() =>
                {
                    FinishedWaitCommand();
                });
                // Kept so that OnWaitCommand can forward to the command that is currently waiting.
                waitCommand = command;
                return false;
            }
            else
            {
                activeSubroutine.PhaseIndex++;
            }
        }

        mSubroutine = null;
        mIsRunning = false;
        return true;
    }

    /// <summary>
    /// 待機コマンドが終わったときに呼ばれ、中断したサブルーチンを再開する
    /// </summary>
    void FinishedWaitCommand()
    {
        // Ignores a completion callback that arrives when nothing is suspended.
        if (mSubroutineStack.Count == 0)
        {
            return;
        }
        // The resumed Run may suspend again on a later Wait and push the subroutine back.
        Run(mSubroutineStack.Pop());

    }

    /// <summary>
    /// 最後に実行した待機コマンドの終了処理
    /// </summary>
    /// <returns>終了処理の結果</returns>
    bool OnWaitCommand()
    {
        // The base command implementation invokes its stored callback, which resumes the suspended
        // subroutine.
        return waitCommand.OnWaitCommand();
    }
}
