using UnityEngine;
/// <summary>
/// クエストイベントリストAPI通信処理
/// HTTP Method: POST
/// End Point: /quest/get_event_list.php
/// </summary>
public class QuestGetEventListAPI : VirtualAPI
{
	private HandlerQuestGetEventListReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerQuestGetEventListReceive Finish,HandlerINT Error,QuestGetEventListPost post)
	{
		OnSuccessHandler = Finish;
		OnErrorHandler = Error;
		Exec(post);
	}

	protected override void CallOnSuccessHandler()
	{
		if(OnSuccessHandler != null)
		{
			OnSuccessHandler((QuestGetEventListReceived)ReceiveModel);
		}
	}
}
