/*
 * Request object for etc/get_user_info.php. It hands the base a new EtcGetUserInfoReceived for the
 * reply and exposes ApiName as RequestURL and OnReceivedResponseEvent through the IWWWPostReceiver
 * interface.
 */
using System;

public class EtcGetUserInfoPost : WWWPostBaseModel, IWWWOperator, IWWWPostReceiver
{
    public EtcGetUserInfoPost() : base(new EtcGetUserInfoReceived(), true, true)
	{
	}

    #region Functions
    public override string ApiName { get { return "etc/get_user_info.php"; } }
    #endregion

    //IWWWOperator
    #region Variables
    public string RequestURL { get { return ApiName; } }
    #endregion
    //IWWWOperator

    //IWWWPostReceiver
    #region Delegate
    Action<HttpTransaction, WWWReceivedBaseModel> IWWWPostReceiver.OnReceivedResponseEvent
    {
        get { return OnReceivedResponseEvent; }
        set { this.OnReceivedResponseEvent = value; }
    }
    #endregion

    #region Functions
    #endregion

    //IWWWPostReceiver
}
