using UnityEngine;
/// <summary>
/// クエストクリア済みリストAPI通信処理
/// HTTP Method: POST
/// End Point: /quest/get_clear_list.php
/// </summary>
public class QuestGetClearListAPI : VirtualAPI
{
	private HandlerQuestGetClearListReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerQuestGetClearListReceive Finish,HandlerINT Error,QuestGetClearListPost post)
	{
		OnSuccessHandler = Finish;
		OnErrorHandler = Error;
		Exec(post);
	}

	protected override void CallOnSuccessHandler()
	{
		if(OnSuccessHandler != null)
		{
			OnSuccessHandler((QuestGetClearListReceived)ReceiveModel);
		}
	}
}
