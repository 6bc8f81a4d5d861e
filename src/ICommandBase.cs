/*
 * Declares what every script command implements: identity, parsing, execution, waiting and
 * cloning.
 */
using System;

/// <summary>
/// スクリプトコマンドのインターフェース
/// </summary>
public interface ICommandBase
{
	Int32 ID { get; }

	Int32 Read(String[] strs);

	AdvDefines.eCommandResult Exec(ScriptCommandEvents events);

	void SetOnWaitEventHandler(Handler handler);

	bool OnWaitCommand();

	object Clone();
}
