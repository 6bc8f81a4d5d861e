using UnityEngine;
/// <summary>
/// 一時フィールドクエストリスト取得API通信処理
/// HTTP Method: POST
/// End Point: /quest/get_quest_temporary.php
/// </summary>
public class QuestGetQuestTemporaryAPI : VirtualAPI
{
	private HandlerQuestGetQuestTemporaryReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerQuestGetQuestTemporaryReceive Finish,HandlerINT Error,QuestGetQuestTemporaryPost post)
	{
		OnSuccessHandler = Finish;
		OnErrorHandler = Error;
		Exec(post);
	}

	protected override void CallOnSuccessHandler()
	{
		if(OnSuccessHandler != null)
		{
			OnSuccessHandler((QuestGetQuestTemporaryReceived)ReceiveModel);
		}
	}
}
