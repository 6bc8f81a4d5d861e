using UnityEngine;
/// <summary>
/// クエストリタイア(続きから始めていたものをやめる)API通信処理
/// HTTP Method: POST
/// End Point: /quest/retire.php
/// </summary>
public class QuestRetireAPI : VirtualAPI
{
	private HandlerQuestRetireReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerQuestRetireReceive Finish,HandlerINT Error,QuestRetirePost post)
	{
		OnSuccessHandler = Finish;
		OnErrorHandler = Error;
		Exec(post);
	}

	protected override void CallOnSuccessHandler()
	{
		if(OnSuccessHandler != null)
		{
			OnSuccessHandler((QuestRetireReceived)ReceiveModel);
		}
	}
}
