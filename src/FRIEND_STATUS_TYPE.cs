/// <summary>
/// CMergeUserFriends.StatusType (0: request sent, 1: request received, 2: friend); NOT marks a helper who is no friend.
/// </summary>
public enum FRIEND_STATUS_TYPE
{
	NOT = -1,
	OWN_FILED = 0,
	FRIEND = 2,
}
