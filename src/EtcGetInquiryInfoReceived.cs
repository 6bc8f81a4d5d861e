/*
 * Reply model for the inquiry-info request. ConvertToModel reads the single native_tag_name string
 * with the base class's static GetString and exposes it as NativeTagName.
 */
using System;
using System.Collections;

public class EtcGetInquiryInfoReceived : WWWReceivedBaseModel
{
    #region Variables
	protected String native_tag_name;
    #endregion

    #region Constructor
	public EtcGetInquiryInfoReceived()
	{
    }
    #endregion

    #region Properties
	public String NativeTagName { get { return native_tag_name; } }
    #endregion

    #region Delegate
    protected override void ConvertToModel(IDictionary body)
    {
		native_tag_name = WWWReceivedBaseModel.GetString(body, "native_tag_name");
    }
    #endregion

    #region Functions

    #endregion

}
