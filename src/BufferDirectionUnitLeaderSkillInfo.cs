/// <summary>
/// バッファー演出のユニットリーダースキル情報
/// </summary>
public class BufferDirectionUnitLeaderSkillInfo
{
 
    /// <summary>
    /// Both values are set once here; the setters are private, so an entry cannot change after
    /// BufferDirectionInfo adds it to its list.
    /// </summary>
    public BufferDirectionUnitLeaderSkillInfo(int UnitLeaderSkillID, int RisingValue)
    {
        this.UnitLeaderSkillID = UnitLeaderSkillID;
        this.RisingValue = RisingValue;
    }

    /// <summary>
    /// リーダースキルID 
    /// </summary>
    public int UnitLeaderSkillID { get; private set; }
    /// <summary>
    /// 上昇値  
    /// </summary>
    public int RisingValue { get; private set; }

}
