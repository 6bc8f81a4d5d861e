using UnityEngine;
/// <summary>
/// クエストスタートAPI通信処理
/// HTTP Method: POST
/// End Point: /quest/start.php
/// </summary>
public class QuestStartAPI : VirtualAPI
{
	private HandlerQuestStartReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerQuestStartReceive Finish,HandlerINT Error,QuestStartPost post)
	{
		OnSuccessHandler = Finish;
		OnErrorHandler = Error;
		Exec(post);
	}

	protected override void CallOnSuccessHandler()
	{
		if(OnSuccessHandler != null)
		{
			OnSuccessHandler((QuestStartReceived)ReceiveModel);
		}
	}
}
