/*
 * Parses the helper list reply into one array built by CHelperList.ConvertToModel.
 */
using System.Collections;

public class QuestGetHelperListReceived : WWWReceivedBaseModel
{
    	protected CHelperList[] helper_list;

	public CHelperList[] HelperList{
		get { return helper_list; }
	}
	protected override void ConvertToModel(IDictionary body)
	{
		helper_list = CHelperList.ConvertToModel(body);
    	}
}
