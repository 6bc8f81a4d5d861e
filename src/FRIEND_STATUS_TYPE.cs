/// <summary>
/// CMergeUserFriends.StatusType (1: request sent, 2: request received, shown with accept/decline, 3: friend, shown with
/// the last login; HomeVariableFriendListController); NOT marks a helper who is no friend.
/// </summary>
public enum FRIEND_STATUS_TYPE
{
	NOT = -1,
	OWN_FILED = 2,
	FRIEND = 3,
}
