using UnityEngine;
/// <summary>
/// クエスト途中のものを続きで始めるAPI通信処理
/// HTTP Method: POST
/// End Point: /quest/continue_quest.php
/// </summary>
public class QuestContinueAPI : VirtualAPI
{
	private HandlerQuestContinueReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerQuestContinueReceive Finish,HandlerINT Error,QuestContinuePost post)
	{
		OnSuccessHandler = Finish;
		OnErrorHandler = Error;
		Exec(post);
	}

	protected override void CallOnSuccessHandler()
	{
		if(OnSuccessHandler != null)
		{
			OnSuccessHandler((QuestContinueReceived)ReceiveModel);
		}
	}
}
