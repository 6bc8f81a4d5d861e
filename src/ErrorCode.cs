/// <summary>
/// Error numbers of the API error callbacks; NONE means the request succeeded.
/// </summary>
public enum ErrorCode
{
	NONE = 0,
}
