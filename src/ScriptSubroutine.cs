using System;
using System.Collections.Generic;

/// <summary>
/// スクリプトサブルーチン
/// </summary>
public class ScriptSubroutine
{
    /// <summary>
    /// サブルーチンのイベントID
    /// </summary>
    public Int32 ID;

    /// <summary>
    /// サブルーチン内スクリプトコマンドリスト
    /// </summary>
    public List<ICommandBase> Commands;

    /// <summary>
    /// サブルーチン実行位置
    /// </summary>
    public Int32 PhaseIndex;
}
