/*
 * Request object for etc/get_enable_function_list.php. The base constructor receives a fresh
 * EtcGetEnableFunctionListReceived to hold the reply, and the class exposes ApiName as RequestURL
 * and its OnReceivedResponseEvent member through IWWWPostReceiver.
 */
using System;

public class EtcGetEnableFunctionListPost : WWWPostBaseModel, IWWWOperator, IWWWPostReceiver
{
    public EtcGetEnableFunctionListPost() : base(new EtcGetEnableFunctionListReceived(), true, true)
	{
	}

    #region Functions
    public override string ApiName { get { return "etc/get_enable_function_list.php"; } }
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
