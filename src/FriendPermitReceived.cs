/*
 * Reply model for the permit request. Unlike the friend list, ConvertToModel uses
 * ConvertToModelSingle, so MergeUserFriends is one CMergeUserFriends rather than an array.
 */
using System;
using System.Collections;

public class FriendPermitReceived : WWWReceivedBaseModel
{
    #region Variables
    protected CMergeUserFriends merge_user_friends;
    #endregion

    #region Constructor
    public FriendPermitReceived()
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
