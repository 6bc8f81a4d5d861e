using UnityEngine;
/// <summary>
/// クエスト解放API通信処理
/// HTTP Method: POST
/// End Point: /quest/release.php
/// </summary>
public class QuestReleaseAPI : VirtualAPI
{
	private HandlerQuestReleaseReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerQuestReleaseReceive Finish,HandlerINT Error,QuestReleasePost post)
	{
		OnSuccessHandler = Finish;
		OnErrorHandler = Error;
		Exec(post);
	}

	protected override void CallOnSuccessHandler()
	{
		if(OnSuccessHandler != null)
		{
			OnSuccessHandler((QuestReleaseReceived)ReceiveModel);
		}
	}
}
