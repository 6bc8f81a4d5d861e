/*
 * Request object for etc/get_have_list.php. It pairs the endpoint with a new
 * EtcGetHaveListReceived for the reply and exposes ApiName as RequestURL and
 * OnReceivedResponseEvent through the IWWWPostReceiver interface.
 */
using System;

public class EtcGetHaveListPost : WWWPostBaseModel, IWWWOperator, IWWWPostReceiver
{
    public EtcGetHaveListPost() : base(new EtcGetHaveListReceived(), true, true)
	{
	}

    #region Functions
    public override string ApiName { get { return "etc/get_have_list.php"; } }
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
