/// <summary>
/// Outcome of an HTTP request; Success is 0, the enum's default value.
/// </summary>
public enum eHttpState
{
	Success,
	Failed,
	Cancel,
	TimeOut,
	TimeIsOld
}
