/// <summary>
/// Player data saved per slot. SaveFileManager.SetPlayerInfo fills every field except
/// FriendSortInfo.
/// </summary>
public class SaveFilePlayerInfoDataStatusModel
{
	public int[] FavoriteUserID;

	public int SelectUnitNumber;

	public TrialLocalSaveInfo[] TrialInfo;

	public SortLocalSaveInfo[] SortInfo;

	public FriendListComparer.FriendSortAttribute FriendSortInfo;
}
