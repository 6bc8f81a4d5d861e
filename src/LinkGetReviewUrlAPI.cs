using UnityEngine;
/// <summary>
/// レビュー用URL(applestore/androidいずれか)を返すAPI通信処理
/// HTTP Method: POST
/// End Point: /link/get_review_url.php
/// </summary>
public class LinkGetReviewUrlAPI : VirtualAPI
{
	private HandlerLinkGetReviewUrlReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerLinkGetReviewUrlReceive Finish,HandlerINT Error,LinkGetReviewUrlPost post)
	{
		OnSuccessHandler = Finish;
		OnErrorHandler = Error;
		Exec(post);
	}

	protected override void CallOnSuccessHandler()
	{
		if(OnSuccessHandler != null)
		{
			OnSuccessHandler((LinkGetReviewUrlReceived)ReceiveModel);
		}
	}
}
