/// <summary>
/// バッファー演出のアクティブパッシブ情報
/// </summary>
public class BufferDirectionActivePassiveInfo
{
    /// <summary>
    /// Immutable once built; stores the multiplier and the added value side by side.
    /// </summary>
    public BufferDirectionActivePassiveInfo(int EnhanceParcent, int RisingValue)
    {
        this.EnhanceParcent = EnhanceParcent;
        this.RisingValue = RisingValue;
    }
    /// <summary>
    /// 個数増量係数
    /// </summary>
    public int EnhanceParcent { get; private set; }
    /// <summary>
    /// 上昇値  
    /// </summary>
    public int RisingValue { get; private set; }

}
