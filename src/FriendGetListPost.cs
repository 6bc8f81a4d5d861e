/*
 * Request object for friend/get_list.php. It hands the base a new FriendGetListReceived for the
 * reply and exposes ApiName as RequestURL and OnReceivedResponseEvent through the IWWWPostReceiver
 * interface.
 */
using System;

public class FriendGetListPost : WWWPostBaseModel, IWWWOperator, IWWWPostReceiver
{
    public FriendGetListPost() : base(new FriendGetListReceived(), true, true)
	{
	}

    #region Functions
    public override string ApiName { get { return "friend/get_list.php"; } }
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
