/// <summary>
/// アドベンチャーの定義
/// </summary>
public class AdvDefines
{
	/// <summary>
	/// コマンド実行結果: Wait pauses the script until the command calls its wait handler.
	/// </summary>
	public enum eCommandResult
	{
		None,
		Wait,
	}
}
