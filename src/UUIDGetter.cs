using UnityEngine;


//----------------------------------------------------------------------------
/*!
	@file	UUIDGetter.cs
	@brief	プラットフォームごと識別IDの取得
*/
//----------------------------------------------------------------------------

public class UUIDGetter
{
	//------------------------------------------------------------------------
	/*!
		@brief	APP内でユニークな値を生成して返す
		@param	none
		@retval	APP内でユニークな値
	*/
	//------------------------------------------------------------------------
	public static string UUID(){
		string uuid = string.Empty;
	#if UNITY_ANDROID
		if( Application.platform == RuntimePlatform.Android )
	    {
			using (AndroidJavaClass ajc = new AndroidJavaClass("jp.intense.unityutil.UUIDPlugin"))
			{
				uuid = ajc.CallStatic<string>("getUUID");
			}
		}
	#elif UNITY_IOS
		if( Application.platform == RuntimePlatform.IPhonePlayer )
		{
			uuid = Eclair.iPhoneUtility.Instance.GetDeviceNoWithoutMac();
		}
	#else
		uuid = System.Guid.NewGuid().ToString();
	#endif
		return uuid;
	}
}
