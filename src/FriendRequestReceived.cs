/*
 * Reply model for the friend-request call. ConvertToModel builds a single CMergeUserFriends with
 * ConvertToModelSingle, and MergeUserFriends returns it.
 */
using System;
using System.Collections;

public class FriendRequestReceived : WWWReceivedBaseModel
{
    #region Variables
    protected CMergeUserFriends merge_user_friends;
    #endregion

    #region Constructor
    public FriendRequestReceived()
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
