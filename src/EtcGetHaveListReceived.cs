/*
 * Reply model for the have-list request. ConvertToModel builds the CMergeUserRodMaterials array
 * that MergeUserRodMaterials returns, which is null before conversion.
 */
using System;
using System.Collections;

public class EtcGetHaveListReceived : WWWReceivedBaseModel
{
    #region Variables
	protected CMergeUserRodMaterials[] merge_user_rod_materials;
    #endregion

    #region Constructor
	public EtcGetHaveListReceived()
	{
    }
    #endregion

    #region Properties
	public CMergeUserRodMaterials[] MergeUserRodMaterials { get { return merge_user_rod_materials; } }
    #endregion

    #region Delegate
    protected override void ConvertToModel(IDictionary body)
    {
		merge_user_rod_materials = CMergeUserRodMaterials.ConvertToModel(body);
    }
    #endregion

    #region Functions
    #endregion

}
