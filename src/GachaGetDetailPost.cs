/*
 * Request object for gacha/get_detail.php, with a GachaGetDetailReceived created for the reply.
 * Its two setters add the gacha_masters_id and attribute_masters_id parameters through AddParam,
 * and ApiName is exposed as RequestURL and OnReceivedResponseEvent through IWWWPostReceiver.
 */
using System;

public class GachaGetDetailPost : WWWPostBaseModel, IWWWOperator, IWWWPostReceiver
{
    public GachaGetDetailPost() : base(new GachaGetDetailReceived(), true, true)
	{
	}

    #region Functions
    public override string ApiName { get { return "gacha/get_detail.php"; } }
    #endregion

    //IWWWOperator
    #region Variables
    public string RequestURL { get { return ApiName; } }
    #endregion
    //IWWWOperator

    #region Functions
    public void SetGachaMastersID(int _gacha_masters_id)
    {
        AddParam("gacha_masters_id", _gacha_masters_id);
    }
    public void SetAttributeMastersId(int _attribute_masters_id)
    {
        AddParam("attribute_masters_id", _attribute_masters_id);
    }
    #endregion

    //IWWWPostReceiver
    #region Delegate
    Action<HttpTransaction, WWWReceivedBaseModel> IWWWPostReceiver.OnReceivedResponseEvent
    {
        get { return OnReceivedResponseEvent; }
        set { this.OnReceivedResponseEvent = value; }
    }
    #endregion
}
