/// <summary>
/// エラー時の実行内容
/// </summary>
public enum ErrorExecute
{
	None,
	Retry,
	NotRetry,
	BackToTitle,
	Cancel,
	No,
	Abort,
	Suspend,
	Nothing,
}
