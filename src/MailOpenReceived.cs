/*
 * Parses an open-mail reply into an item array and the merged mail array, matching the first two
 * fields of MailGetPresentReceived.
 */
using System.Collections;

public class MailOpenReceived : WWWReceivedBaseModel
{
    	protected CItemList[] item_list;
	protected CMergeUserMails[] merge_user_mails;

	public CItemList[] ItemList{
		get { return item_list; }
	}

	public CMergeUserMails[] MergeUserMails{
		get { return merge_user_mails; }
	}

	protected override void ConvertToModel(IDictionary body)
	{
		item_list = CItemList.ConvertToModel(body);
		merge_user_mails = CMergeUserMails.ConvertToModel(body);
	}
}
