/*
 * Request object for friend/reject_request.php, with a FriendRejectRequestReceived created for the
 * reply. SetUserFriendsNumber adds the user_friends_number parameter through AddParam, and ApiName
 * is exposed as RequestURL and OnReceivedResponseEvent through IWWWPostReceiver.
 */
using System;

public class FriendRejectRequestPost : WWWPostBaseModel, IWWWOperator, IWWWPostReceiver
{
    public FriendRejectRequestPost() : base(new FriendRejectRequestReceived(), true, true)
	{
	}

    #region Functions
    public override string ApiName { get { return "friend/reject_request.php"; } }
    #endregion

    //IWWWOperator
    #region Variables
    public string RequestURL { get { return ApiName; } }
    #endregion
    //IWWWOperator

    #region Functions
    public void SetUserFriendsNumber(int _user_friends_number)
    {
        AddParam("user_friends_number", _user_friends_number);
    }
    #endregion

    //IWWWPostReceiver
    #region Delegate
    Action<HttpTransaction, WWWReceivedBaseModel> IWWWPostReceiver.OnReceivedResponseEvent
    {
        get { return OnReceivedResponseEvent; }
        set { this.OnReceivedResponseEvent = value; }
    }
    #endregion

    //IWWWPostReceiver
}
