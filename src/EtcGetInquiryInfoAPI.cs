using UnityEngine;
/// <summary>
/// お問い合わせ先情報API通信処理
/// HTTP Method: POST
/// End Point: /etc/get_inquiry_info.php
/// </summary>
public class EtcGetInquiryInfoAPI : VirtualAPI
{
	private HandlerEtcGetInquiryInfoReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerEtcGetInquiryInfoReceive Finish,HandlerINT Error,EtcGetInquiryInfoPost post)
	{
		OnSuccessHandler = Finish;
		OnErrorHandler = Error;
		Exec(post);
	}

	protected override void CallOnSuccessHandler()
	{
		if(OnSuccessHandler != null)
		{
			OnSuccessHandler((EtcGetInquiryInfoReceived)ReceiveModel);
		}
	}
}
