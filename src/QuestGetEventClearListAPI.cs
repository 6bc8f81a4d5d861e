using UnityEngine;
/// <summary>
/// クエストイベントクリアリストAPI通信処理
/// HTTP Method: POST
/// End Point: /quest/get_event_clear_list.php
/// </summary>
public class QuestGetEventClearListAPI : VirtualAPI
{
	private HandlerQuestGetEventClearListReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerQuestGetEventClearListReceive Finish,HandlerINT Error,QuestGetEventClearListPost post)
	{
		OnSuccessHandler = Finish;
		OnErrorHandler = Error;
		Exec(post);
	}

	protected override void CallOnSuccessHandler()
	{
		if(OnSuccessHandler != null)
		{
			OnSuccessHandler((QuestGetEventClearListReceived)ReceiveModel);
		}
	}
}
