/// <summary>
/// バッファー演出のサポート情報
/// </summary>
public class BufferDirectionSupporterInfo
{    
    /// <summary>
    /// Immutable once built, because both properties have private setters.
    /// </summary>
    public BufferDirectionSupporterInfo(int UnitID,int RisingValue)
    {
        this.UnitID = UnitID;
        this.RisingValue = RisingValue;
    }

    /// <summary>
    /// ユニットID 
    /// </summary>
    public int UnitID { get; private set; }
    /// <summary>
    /// 上昇値  
    /// </summary>
    public int RisingValue { get; private set; }

}
