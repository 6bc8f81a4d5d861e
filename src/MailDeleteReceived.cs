/*
 * Parses the delete reply into the merged user mail array, the same data MailGetListReceived
 * reads.
 */
using System.Collections;

public class MailDeleteReceived : WWWReceivedBaseModel
{
    	protected CMergeUserMails[] merge_user_mails;

	public CMergeUserMails[] MergeUserMails{
	   get  { return merge_user_mails; }
	}
	protected override void ConvertToModel(IDictionary body)
	{
		merge_user_mails = CMergeUserMails.ConvertToModel(body);
    	}
}
