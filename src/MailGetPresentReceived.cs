/*
 * Parses a present reply in one pass over the same body. The item and merged mail arrays come from
 * ConvertToModel, while user status and stone are single objects from ConvertToModelSingle.
 */
using System.Collections;

public class MailGetPresentReceived : WWWReceivedBaseModel
{
     	protected CItemList[] item_list;
	protected CMergeUserMails[] merge_user_mails;
	protected CUserStatus user_status;		// ユーザ統計情報
	protected CUserStone user_stone;		// ユーザ石情報

	public CItemList[] ItemList{
		get { return item_list; }
	}
	
	public CMergeUserMails[] MergeUserMails{
		get { return merge_user_mails; }
	}
	
	public CUserStatus UserStatus {
	   get  {
	   	return user_status;
	   }
	}
	
	public CUserStone UserStone {
	   get  {
	   	return user_stone;
	   }
	}
	
	protected override void ConvertToModel(IDictionary body)
	{
		item_list = CItemList.ConvertToModel(body);
		merge_user_mails = CMergeUserMails.ConvertToModel(body);
		user_status = CUserStatus.ConvertToModelSingle(body);
		user_stone = CUserStone.ConvertToModelSingle(body);
	}
}
