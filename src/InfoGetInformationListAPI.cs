using UnityEngine;
/// <summary>
/// 告知情報一覧取得API通信処理
/// HTTP Method: POST
/// End Point: /info/get_information_list.php
/// </summary>
public class InfoGetInformationListAPI : VirtualAPI
{
	private HandlerInfoGetInformationListReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerInfoGetInformationListReceive Finish,HandlerINT Error,InfoGetInformationListPost post)
	{
		OnSuccessHandler = Finish;
		OnErrorHandler = Error;
		Exec(post);
	}

	protected override void CallOnSuccessHandler()
	{
		if(OnSuccessHandler != null)
		{
			OnSuccessHandler((InfoGetInformationListReceived)ReceiveModel);
		}
	}
}
