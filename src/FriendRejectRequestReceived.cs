/*
 * Reply model for the reject-request call. ConvertToModel builds a single CMergeUserFriends with
 * ConvertToModelSingle, and MergeUserFriends is null until then.
 */
using System;
using System.Collections;

public class FriendRejectRequestReceived : WWWReceivedBaseModel
{
    #region Variables
    protected CMergeUserFriends merge_user_friends;
    #endregion

    #region Constructor
    public FriendRejectRequestReceived()
	{
    }
    #endregion

    #region Properties
    public CMergeUserFriends MergeUserFriends { get { return merge_user_friends; } }
    #endregion

    #region Delegate
    protected override void ConvertToModel(IDictionary body)
    {
        merge_user_friends = CMergeUserFriends.ConvertToModelSingle(body);
    }
    #endregion

    #region Functions
    #endregion

}
