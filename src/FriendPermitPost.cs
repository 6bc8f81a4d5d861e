/*
 * Request object for friend/permit.php, with a FriendPermitReceived created for the reply.
 * SetUserFriendsNumber adds the user_friends_number parameter through the base class's AddParam,
 * and ApiName and OnReceivedResponseEvent are exposed through the two interfaces.
 */
using System;

public class FriendPermitPost : WWWPostBaseModel, IWWWOperator, IWWWPostReceiver
{
    public FriendPermitPost() : base(new FriendPermitReceived(), true, true)
	{
	}

    #region Functions
    public override string ApiName { get { return "friend/permit.php"; } }
    #endregion

    //IWWWOperator
    #region Variables
    public string RequestURL { get { return ApiName; } }
    #endregion
    //IWWWOperator

    #region Functions

    public void SetUserFriendsNumber(int _user_friends_number)
    {
        AddParam("user_friends_number",_user_friends_number);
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
}
