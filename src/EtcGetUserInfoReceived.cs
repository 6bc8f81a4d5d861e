/*
 * Reply model for the user-info request. ConvertToModel builds one CUserMaster, one CUserStatus
 * and one CUserLoginManager from the same body with each type's ConvertToModelSingle.
 */
using System;
using System.Collections;

public class EtcGetUserInfoReceived : WWWReceivedBaseModel
{
    #region Variables
	protected CUserMaster user_master;
	protected CUserStatus user_status;
	protected CUserLoginManager user_login_manager;
    #endregion

    #region Constructor
	public EtcGetUserInfoReceived()
	{
    }
    #endregion

    #region Properties
	/// <summary>
	/// Name dereferences user_master. It therefore throws NullReferenceException before a response
	/// is converted, or if ConvertToModelSingle returned null.
	/// </summary>
	public String Name { get { return user_master.Name; } }
	public CUserMaster UserMaster { get { return user_master; } }
	public CUserStatus UserStatus { get { return user_status; } }
	public CUserLoginManager UserLoginManager { get { return user_login_manager; } }
    #endregion

    #region Delegate
    protected override void ConvertToModel(IDictionary body)
    {
        user_master = CUserMaster.ConvertToModelSingle(body);
        user_status = CUserStatus.ConvertToModelSingle(body);
        user_login_manager = CUserLoginManager.ConvertToModelSingle(body);
    }
    #endregion

    #region Functions

    #endregion

}
