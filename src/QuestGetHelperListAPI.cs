using UnityEngine;
/// <summary>
/// クエストサポートフレンドリストAPI通信処理
/// HTTP Method: POST
/// End Point: /quest/get_helper_list.php
/// </summary>
public class QuestGetHelperListAPI : VirtualAPI
{
	private HandlerQuestGetHelperListReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerQuestGetHelperListReceive Finish,HandlerINT Error,QuestGetHelperListPost post)
	{
		OnSuccessHandler = Finish;
		OnErrorHandler = Error;
		Exec(post);
	}

	protected override void CallOnSuccessHandler()
	{
		if(OnSuccessHandler != null)
		{
			OnSuccessHandler((QuestGetHelperListReceived)ReceiveModel);
		}
	}
}
