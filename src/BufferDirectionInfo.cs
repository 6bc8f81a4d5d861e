/*
 * Collects buff entries of five kinds: supporter, active skill, active passive, rod skill and unit
 * leader skill, each carrying a RisingValue. Callers append entries with the Add methods, read
 * per-kind totals or array snapshots, and clear the lists with the Reset methods. Supporter
 * entries are also keyed by UnitID: one method lists the distinct units and another merges entries
 * from the same unit. The five lists are created once in the constructor and afterwards only
 * cleared, never replaced.
 */
using System.Collections.Generic;
/// <summary>
///　バッファー演出のリスト情報保持クラス
/// </summary>
public class BufferDirectionInfo
{
    // サポート情報のリスト
    private List<BufferDirectionSupporterInfo> SupporterInfoList;
    // アクティブスキル情報のリスト
    private List<BufferDirectionActiveSkillInfo> ActiveSkillInfoList;
    // アクティブパッシブ情報のリスト
    private List<BufferDirectionActivePassiveInfo> ActivePassiveInfoList;
    // ロッドスキル情報のリスト
    private List<BufferDirectionRodSkillInfo> RodSkillInfoList;
    // ユニットリーダースキル情報のリスト
    private List<BufferDirectionUnitLeaderSkillInfo> UnitLeaderSkillInfoList;
    /// <summary>
    /// リスト情報保持クラスのコンストラクタ
    /// </summary>
    public BufferDirectionInfo()
    {
        // Every list starts empty, so sums and snapshots on a fresh instance give 0 and empty
        // arrays rather than failing.
        SupporterInfoList = new List<BufferDirectionSupporterInfo>();
        ActiveSkillInfoList = new List<BufferDirectionActiveSkillInfo>();       
        UnitLeaderSkillInfoList = new List<BufferDirectionUnitLeaderSkillInfo>();
        ActivePassiveInfoList = new List<BufferDirectionActivePassiveInfo>();   
        RodSkillInfoList = new List<BufferDirectionRodSkillInfo>();
    }
    /// <summary>
    /// サポート情報のリストをBufferDirectionSupporterInfoの配列に変換
    /// </summary>
    public BufferDirectionSupporterInfo[] SupporterInfos
    {
        get
        {
            if (SupporterInfoList != null)
            {
                // ToArray builds a new array on each read, so callers can change it without
                // touching the list, though the info objects inside are shared.
                return SupporterInfoList.ToArray();
            }

            return null;
        }
    }
    /// <summary>
    /// サポート上昇の合計値を取得
    /// </summary>
    /// <returns>サポート上昇値</returns>    
    public int GetSupportPower()
    {
        // Adds up RisingValue over all supporter entries, counting the same unit once per entry;
        // an empty list gives 0.
        int SupportVale = 0;

        for (int i = 0; i < SupporterInfoList.Count; i++)
        {
            SupportVale += SupporterInfoList[i].RisingValue;
        }

        return SupportVale;
    }
    /// <summary>
    /// サポートしているユニットIDを配列に格納して返す
    /// </summary>
    /// <returns>サポートしているユニットID</returns>
    public int[] GetSupportUnitIDs()
    {
        List<int> SupportUnitIDs = new List<int>();

        for (int i = 0; i < SupporterInfoList.Count; i++)
        {
            // The linear Contains check keeps IDs distinct in first-seen order: units 3, 5, 3 give
            // [3, 5].
            if (SupportUnitIDs.Contains(SupporterInfoList[i].UnitID) == false)
            {
                SupportUnitIDs.Add(SupporterInfoList[i].UnitID);
            }
        }

        return SupportUnitIDs.ToArray();
    }
    /// <summary>
    /// 同じユニットから送信された情報を1つにまとめて返す
    /// </summary>
    /// <returns>まとめられた情報の配列</returns>
    public BufferDirectionSupporterInfo[] SupporterInfo_Math()
    {
        // SupporterList sums the values per unit, while SupporterKeys records each unit the first
        // time it appears, so the result follows input order instead of the dictionary's
        // enumeration order.
        Dictionary<int, int> SupporterList = new Dictionary<int, int>();
        List<int> SupporterKeys = new List<int>();
        //送られて来た情報を順次追加、すでに入れてあったら、値だけ加算
        for (int i = 0; i < SupporterInfoList.Count; i++)
        {
            // Example: entries (3, 10), (5, 4), (3, 6) end as SupporterList {3: 16, 5: 4} with
            // keys [3, 5].
            if (SupporterList.ContainsKey(SupporterInfoList[i].UnitID) == true)
            {
                SupporterList[SupporterInfoList[i].UnitID] += SupporterInfoList[i].RisingValue;
            }
            else
            {            
              SupporterList.Add(SupporterInfoList[i].UnitID, SupporterInfoList[i].RisingValue);
              SupporterKeys.Add(SupporterInfoList[i].UnitID);           
            }
        }

        List<BufferDirectionSupporterInfo> list = new List<BufferDirectionSupporterInfo>();
        for (int i = 0; i < SupporterKeys.Count; i++)
        {
            // Builds fresh info objects from the merged totals, so the example above gives [(3,
            // 16), (5, 4)] and the stored entries stay unchanged.
            list.Add(new BufferDirectionSupporterInfo(SupporterKeys[i], SupporterList[SupporterKeys[i]]));            
        }
        return list.ToArray();
    }
    /// <summary>
    /// サポート情報を追加する
    /// </summary>
    /// <param name="UnitID">サポートさせるユニットID</param>
    /// <param name="RisingValue">上昇させる値</param>
    public void AddSupportInfo(int UnitID, int RisingValue)
    {
        // Entries are appended without merging, so the same unit may appear several times until
        // SupporterInfo_Math combines them.
        SupporterInfoList.Add(new BufferDirectionSupporterInfo(UnitID, RisingValue));
    }

    /// <summary>
    /// アクティブスキル情報のリストをBufferDirectionActiveSkillInfoの配列に変換
    /// </summary>
    public BufferDirectionActiveSkillInfo[] ActiveSkillInfos
    {
        get
        {
            if (ActiveSkillInfoList != null)
            {
                return ActiveSkillInfoList.ToArray();
            }

            return null;
        }
    }
    /// <summary>
    /// アクティブスキル上昇の合計値を取得
    /// </summary>
    /// <returns>アクティブスキル上昇値</returns>
    public int GetActiveSkillPower()
    {
        int ActiveSkillValue = 0;

        // Sums RisingValue over every active skill entry; the skill ID plays no part in the total.
        for (int i = 0; i < ActiveSkillInfoList.Count; i++)
        {
            ActiveSkillValue += ActiveSkillInfoList[i].RisingValue;
        }

        return ActiveSkillValue;
    }
    /// <summary>
    /// アクティブスキル情報を追加する
    /// </summary>
    /// <param name="ActiveSkillID">発動させるアクティブスキルID</param>
    /// <param name="RisingValue">上昇させる値</param>
    public void AddActiveSkillInfo(int ActiveSkillID, int RisingValue)
    {
        // Entries for the same skill ID are kept separately, and each one counts toward
        // GetActiveSkillPower.
        ActiveSkillInfoList.Add(new BufferDirectionActiveSkillInfo(ActiveSkillID, RisingValue));
    }

    /// <summary>
    /// アクティブパッシブ情報のリストをBufferDirectionActivePassiveInfoの配列に変換
    /// </summary>
    public BufferDirectionActivePassiveInfo[] ActivePassiveInfos
    {
        get
        {
            if (ActivePassiveInfoList != null)
            {
                return ActivePassiveInfoList.ToArray();
            }

            return null;
        }
    }
    /// <summary>
    /// アクティブパッシブ上昇の合計値を取得
    /// </summary>
    /// <returns>アクティブパッシブ上昇値</returns>
    public int GetActivePassivePower()
    {
        int ActivePassiveValue = 0;

        for (int i = 0; i < ActivePassiveInfoList.Count; i++)
        {
            // Only RisingValue enters this total; EnhanceParcent is kept in each entry but not
            // used here.
            ActivePassiveValue += ActivePassiveInfoList[i].RisingValue;
        }

        return ActivePassiveValue;
    }
    /// <summary>
    /// アクティブパッシブ情報を追加する
    /// </summary>
    /// <param name="EnhanceParcent">上昇させる倍率</param>
    /// <param name="RisingValue">上昇させる値</param>
    public void AddActivePassiveInfo(int EnhanceParcent,int RisingValue)
    {
        // Both values are stored as given, with no range check on either.
        ActivePassiveInfoList.Add(new BufferDirectionActivePassiveInfo(EnhanceParcent,RisingValue));
    }

    /// <summary>
    /// ロッドスキル情報のリストをBufferDirectionRodSkillInfoの配列に変換
    /// </summary>
    public BufferDirectionRodSkillInfo[] RodSkillInfos
    {
        get
        {
            if (RodSkillInfoList != null)
            {
                return RodSkillInfoList.ToArray();
            }

            return null;
        }
    }
    /// <summary>
    /// ロッドスキル上昇の合計値を取得
    /// </summary>
    /// <returns>ロッドスキル上昇値</returns>
    public int GetRodSkillPower()
    {
        int RodSkillValue = 0;

        for (int i = 0; i < RodSkillInfoList.Count; i++)
        {
            RodSkillValue += RodSkillInfoList[i].RisingValue;
        }

        return RodSkillValue;
    }
    /// <summary>
    /// ロッドスキル情報を追加する
    /// </summary>
    /// <param name="RodSkillID">発動させるロッドスキルID</param>
    /// <param name="RisingValue">上昇させる値</param>
    public void AddRodSkillInfo(int RodSkillID, int RisingValue)
    {
        // The rod skill ID is stored in the entry's LeaderSkillID property, the only ID field that
        // class has.
        RodSkillInfoList.Add(new BufferDirectionRodSkillInfo(RodSkillID, RisingValue));
    }

    /// <summary>
    /// ユニットリーダースキル情報のリストをBufferDirectionUnitLeaderSkillInfoの配列に変換
    /// </summary>
    public BufferDirectionUnitLeaderSkillInfo[] UnitLeaderSkillInfos
    {
        get
        {
            if (UnitLeaderSkillInfoList != null)
            {
                return UnitLeaderSkillInfoList.ToArray();
            }

            return null;
        }
    }
    /// <summary>
    /// リーダースキル上昇の合計値を取得
    /// </summary>
    /// <returns>リーダースキル上昇値</returns>
    public int GetLeaderSkillPower()
    {
        int LeaderSkillValue = 0;

        for (int i = 0; i < UnitLeaderSkillInfoList.Count; i++)
        {
            // Sums RisingValue over the unit leader skill entries only; rod skills have their own
            // total.
            LeaderSkillValue += UnitLeaderSkillInfoList[i].RisingValue;
        }

        return LeaderSkillValue;
    }
    /// <summary>
    /// ユニットリーダースキル情報を追加する
    /// </summary>
    /// <param name="LeaderSkillID">発動させるリーダースキルID</param>
    /// <param name="RisingValue">上昇させる値</param>
    public void AddUnitLeaderSkillInfo(int LeaderSkillID, int RisingValue)
    {
        UnitLeaderSkillInfoList.Add(new BufferDirectionUnitLeaderSkillInfo(LeaderSkillID, RisingValue));
    }
    /// <summary>
    /// 情報のリストをクリアする
    /// </summary>
    public void ResetBufferDirectionInfo()
    {
        // Clears all five lists in place; the list objects are reused, so arrays taken earlier
        // keep their old contents.
        SupporterInfoList.Clear();
        ActiveSkillInfoList.Clear();
        UnitLeaderSkillInfoList.Clear();
        ActivePassiveInfoList.Clear();
        RodSkillInfoList.Clear();
    }
    /// <summary>
    /// サポート情報をクリアする
    /// </summary>
    public void ResetSupporterInfo()
    {
        // Clears supporter entries only, leaving skill and passive entries and their totals
        // intact.
        SupporterInfoList.Clear();
    }    
}
