/// <summary>
/// バッファー演出のロッドスキル情報
/// </summary>
public class BufferDirectionRodSkillInfo
{
    /// <summary>
    /// The constructor parameter and the property are named LeaderSkillID, but they hold the rod
    /// skill ID.
    /// </summary>
    public BufferDirectionRodSkillInfo(int LeaderSkillID, int RisingValue)
    {
        this.LeaderSkillID = LeaderSkillID;
        this.RisingValue = RisingValue;
    }

    /// <summary>
    /// ロッドスキルID 
    /// </summary>
    public int LeaderSkillID { get; private set; }
    /// <summary>
    /// 上昇値  
    /// </summary>
    public int RisingValue { get; private set; }

}
