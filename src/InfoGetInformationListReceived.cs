/*
 * Parses the information list reply into an array of information masters and one user information
 * manager object, which is read with ConvertToModelSingle rather than as an array.
 */
using System.Collections;

public class InfoGetInformationListReceived : WWWReceivedBaseModel
{
    	private InformationMasters[] information_masters;
	private CUserInformationManagers user_information_managers;

	public InformationMasters[] InformationMaster{
		get { return information_masters; }
	}
	
	public CUserInformationManagers UserInformationManager {
	   get  { return user_information_managers; }
	}

	protected override void ConvertToModel(IDictionary body)
	{
		information_masters = InformationMasters.ConvertToModel(body);
		user_information_managers = CUserInformationManagers.ConvertToModelSingle(body);
	}
}
