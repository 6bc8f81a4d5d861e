using UnityEngine;
/// <summary>
/// ランキング　自己ベストの履歴API通信処理
/// HTTP Method: POST
/// End Point: /ranking/get_history.php
/// </summary>
public class RankingGetHistoryAPI : VirtualAPI
{
	private HandlerRankingGetHistoryReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerRankingGetHistoryReceive Finish,HandlerINT Error,RankingGetHistoryPost post)
	{
		OnSuccessHandler = Finish;
		OnErrorHandler = Error;
		Exec(post);
	}

	protected override void CallOnSuccessHandler()
	{
		if(OnSuccessHandler != null)
		{
			OnSuccessHandler((RankingGetHistoryReceived)ReceiveModel);
		}
	}
}
