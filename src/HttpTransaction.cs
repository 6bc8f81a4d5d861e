/// <summary>
/// Holds an HTTP transaction's state, response code and reason text, printed together by ToString.
/// </summary>
public struct HttpTransaction
{
	public eHttpState State;
	public string Reason; //error messages
	public string RetCode;
	public override string ToString()
	{
		return string.Format("ResponseCode:{0}  State:{1}\nMessage{2}",RetCode, State, Reason);
	}
}
