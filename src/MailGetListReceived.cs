/*
 * Parses the mail list reply into a single array of merged user mails.
 */
using System.Collections;

public class MailGetListReceived : WWWReceivedBaseModel
{
    	protected CMergeUserMails[] merge_user_mails;

	public CMergeUserMails[] MergeUserMails{
		get { return merge_user_mails; }
	}

	protected override void ConvertToModel(IDictionary body)
	{
		merge_user_mails = CMergeUserMails.ConvertToModel(body);
	}
}
