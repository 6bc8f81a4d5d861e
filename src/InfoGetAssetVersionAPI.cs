using UnityEngine;
/// <summary>
/// バンドルの出力先となるアセットバンドルのバージョンを返す。API通信処理
/// HTTP Method: POST
/// End Point: /info/get_asset_version.php
/// </summary>
public class InfoGetAssetVersionAPI : VirtualAPI
{
	private HandlerInfoGetAssetVersionReceive OnSuccessHandler;

	/// <summary>
	/// API呼び出すためのメソッド
	/// </summary>
	/// <param name="Finish">Finish.</param>
	/// <param name="Error">Error.</param>
	/// <param name="post">Post.</param>
	public void Call(HandlerInfoGetAssetVersionReceive Finish,HandlerINT Error,InfoGetAssetVersionPost post)
	{
		OnSuccessHandler = Finish;
		OnErrorHandler = Error;
		Exec(post);
	}

	protected override void CallOnSuccessHandler()
	{
		if(OnSuccessHandler != null)
		{
			OnSuccessHandler((InfoGetAssetVersionReceived)ReceiveModel);
		}
	}
}
