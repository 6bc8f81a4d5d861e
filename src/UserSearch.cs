/*
 * Builds the authenticated, encrypted request for user/search.php, which sends open_unique_id.
 * UserSearchReceived converts the result into one merged user status object.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ユーザの検索
/// </summary>
public class UserSearchPost : WWWPostBaseModel, IWWWOperator, IWWWPostReceiver
{
	public UserSearchPost()
        : base(new UserSearchReceived(), isAuthenticated: true, isNetworkEncrypt: true)
	{
    }

	#region IWWWOperator

	public override string ApiName { get { return "user/search.php"; } }
    public string RequestURL { get { return this.ApiName; } }

	#endregion

	#region IWWWPostReceiver

    System.Action<HttpTransaction, WWWReceivedBaseModel> IWWWPostReceiver.OnReceivedResponseEvent
	{
		get { return this.OnReceivedResponseEvent; }
		set { this.OnReceivedResponseEvent = value; }
	}

	#endregion

	/// <summary>
	/// openUniqueIdをセットする.
	/// </summary>
	public void SetOpenUniqueId(string _open_unique_id)
	{
		// Sent as given; it is not checked for empty or null here.
		this.AddParam("open_unique_id", _open_unique_id);
	}
}

/// <summary>
/// ユーザの検索
/// </summary>
public class UserSearchReceived : WWWReceivedBaseModel
{
	/// <summary>
	/// UserStatus, UserHelperList 
	/// </summary>
	protected CMergeUserStatus merge_user_status;
	public CMergeUserStatus MergeUserStatus { get { return merge_user_status; } }

    protected override void ConvertToModel(IDictionary body)
    {
		// Reads a single merged object, not an array, so one search gives one user.
		merge_user_status = CMergeUserStatus.ConvertToModelSingle(body);
    }
}
