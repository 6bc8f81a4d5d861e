/*
 * Reply model for the friend list. ConvertToModel builds the CMergeUserFriends array that
 * MergeUserFriends returns, which is null before conversion.
 */
using System;
using System.Collections;

public class FriendGetListReceived : WWWReceivedBaseModel
{
    #region Variables
	protected CMergeUserFriends[] merge_user_friends;
    #endregion

    #region Constructor
	public FriendGetListReceived()
	{
    }
    #endregion

    #region Properties
	public CMergeUserFriends[] MergeUserFriends { get { return merge_user_friends; } }
    #endregion

    #region Delegate
    protected override void ConvertToModel(IDictionary body)
    {
		merge_user_friends = CMergeUserFriends.ConvertToModel(body);
    }
    #endregion

    #region Functions
    #endregion

}
