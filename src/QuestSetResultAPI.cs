using UnityEngine;
/// <summary>
/// クエストリザルト送信API通信処理
/// HTTP Method: POST
/// End Point: /quest/set_result.php
/// </summary>
public class QuestSetResultAPI : VirtualAPI
{
	private HandlerQuestSetResultReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerQuestSetResultReceive Finish,HandlerINT Error,QuestSetResultPost post)
	{
		OnSuccessHandler = Finish;
		OnErrorHandler = Error;
		Exec(post);
	}

	protected override void CallOnSuccessHandler()
	{
		if(OnSuccessHandler != null)
		{
			OnSuccessHandler((QuestSetResultReceived)ReceiveModel);
		}
	}
}
