/*
 * Reply model for the enable-function list. ConvertToModel turns the response body into the
 * CEnableFunctionMasters array that EnableFunctionMasters returns, which is null until a response
 * has been converted.
 */
using System;
using System.Collections;

public class EtcGetEnableFunctionListReceived : WWWReceivedBaseModel
{
    #region Variables
    protected CEnableFunctionMasters[] m_enable_function_masters;
    #endregion

    #region Constructor
	public EtcGetEnableFunctionListReceived()
	{
    }
    #endregion

    #region Properties
    public CEnableFunctionMasters[] EnableFunctionMasters { get { return m_enable_function_masters; } }
    #endregion

    #region Delegate
    protected override void ConvertToModel(IDictionary body)
    {
        m_enable_function_masters = CEnableFunctionMasters.ConvertToModel(body);
    }
    #endregion

    #region Functions
    #endregion

}
