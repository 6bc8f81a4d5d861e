/// <summary>
/// バッファー演出のアクティブスキル情報
/// </summary>
public class BufferDirectionActiveSkillInfo
{
    /// <summary>
    /// Immutable once built; holds one active-skill entry and the value it adds.
    /// </summary>
    public BufferDirectionActiveSkillInfo(int ActiveSkillID, int RisingValue)
    {
        this.ActiveSkillID = ActiveSkillID;
        this.RisingValue = RisingValue;
    }

    /// <summary>
    /// アクティブスキルID 
    /// </summary>
    public int ActiveSkillID { get; private set; }
    /// <summary>
    /// 上昇値  
    /// </summary>
    public int RisingValue { get; private set; }

}
