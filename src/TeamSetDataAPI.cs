using UnityEngine;
/// <summary>
/// チームのセットAPI通信処理
/// HTTP Method: POST
/// End Point: /team/set_data.php
/// </summary>
public class TeamSetDataAPI : VirtualAPI
{
	private HandlerTeamSetDataReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerTeamSetDataReceive Finish,HandlerINT Error,TeamSetDataPost post)
	{
		OnSuccessHandler = Finish;
		OnErrorHandler = Error;
		Exec(post);
	}

	protected override void CallOnSuccessHandler()
	{
		if(OnSuccessHandler != null)
		{
			OnSuccessHandler((TeamSetDataReceived)ReceiveModel);
		}
	}
}
