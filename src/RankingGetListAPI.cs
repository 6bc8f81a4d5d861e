using UnityEngine;
/// <summary>
/// ランキングリストAPI通信処理
/// HTTP Method: POST
/// End Point: /ranking/get_list.php
/// </summary>
public class RankingGetListAPI : VirtualAPI
{
	private HandlerRankingGetListReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerRankingGetListReceive Finish,HandlerINT Error,RankingGetListPost post)
	{
		OnSuccessHandler = Finish;
		OnErrorHandler = Error;
		Exec(post);
	}

	protected override void CallOnSuccessHandler()
	{
		if(OnSuccessHandler != null)
		{
			OnSuccessHandler((RankingGetListReceived)ReceiveModel);
		}
	}
}
