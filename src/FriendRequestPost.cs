/*
 * Request object for friend/request.php, with a FriendRequestReceived created for the reply.
 * SetTargetUserMastersId adds the target_user_masters_id parameter through AddParam, and ApiName
 * is exposed as RequestURL and OnReceivedResponseEvent through IWWWPostReceiver.
 */
using System;

public class FriendRequestPost : WWWPostBaseModel, IWWWOperator, IWWWPostReceiver
{
    public FriendRequestPost() : base(new FriendRequestReceived(), true, true)
	{
	}

    #region Functions
    public override string ApiName { get { return "friend/request.php"; } }
    #endregion

    //IWWWOperator
    #region Variables
    public string RequestURL { get { return ApiName; } }
    #endregion
    //IWWWOperator

    #region Functions
    public void SetTargetUserMastersId(int _target_user_masters_id)
    {
        AddParam("target_user_masters_id", _target_user_masters_id);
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
