/*
 * Builds a catalog of every defined rod, linking each rod to the rod before it and the rods after
 * it within its series, and tracks which rods the player owns. Initialize must run before
 * InitInfo, because InitInfo resolves owned master ids through AllRodDict. InitInfo keys owned
 * rods by the player's rod number, builds a list sorted by series, extend number and stage, and
 * reports achievements from the highest rod number. RodEvolutionConnect sends an extend or upgrade
 * request, retrying through the error dialog. It then reloads player data, reruns InitInfo with
 * the response, and calls Finish or Error.
 */
using System.Collections;
using System.Collections.Generic;

public class RodBoxManager : AbstractManager<RodBoxManager>{

    /// <summary>
    /// Owned rods keyed by the player's rod number (UserRodsNumber); each value wraps the catalog
    /// entry for that rod's master id.
    /// </summary>
    Dictionary<int, RodBoxStatus> PossessionRodDict;
    /// <summary>
    /// Owned rods ordered by series, extend number and stage; replaced on every InitInfo and read
    /// by GetPossessionRodList.
    /// </summary>
    List<RodBoxStatus> SortPossessionRodList;
    /// <summary>
    /// Catalog ordered by ascending series id, then extend number, then stage, following
    /// Initialize's loops; GetAllRodList depends on each series being contiguous here.
    /// </summary>
    List<RodBoxInfo> AllRodList;
    /// <summary>
    /// The same RodBoxInfo objects as AllRodList, keyed by RodMasterID for direct lookup.
    /// </summary>
    Dictionary<int, RodBoxInfo> AllRodDict;
    /// <summary>
    /// Highest UserRodsNumber seen by the last InitInfo, including numbers whose master id was not
    /// in the catalog; it bounds the sort scan and drives the achievement thresholds.
    /// </summary>
    int MaxCount;

	/// <summary>
	/// Flag flipped by ChageChageInfoFlg and cleared by ResetChageInfoFlg and Initialize.
	/// </summary>
	bool m_ChageInfoFlg;

	// update information display flg
	public bool ChageInfoFlg
	{
		get{ return m_ChageInfoFlg; }
	}

	// Change information display flg
	public void ChageChageInfoFlg() {
		m_ChageInfoFlg = !m_ChageInfoFlg;
	}

	// Reset info display flg
	public void ResetChageInfoFlg() {
		m_ChageInfoFlg = false;
	}

    /// <summary>
    /// Initialize the rod had by the player.
    /// </summary>
    /// <param name="RodInfo">Player info.</param>
    public void InitInfo(CMergeUserRods[] RodInfo)
    {
        // Reset so that a shorter rod list can lower the maximum instead of keeping the previous
        // value.
        MaxCount = 0;
        if (PossessionRodDict != null)
        {
            PossessionRodDict.Clear();
            SortPossessionRodList.Clear();
        }
        else
        {
            PossessionRodDict = new Dictionary<int, RodBoxStatus>();
        }
        for(int i = 0; i < RodInfo.Length; i++)
        {
            // When a rod number repeats in the input, only its first entry is kept.
            if (!PossessionRodDict.ContainsKey(RodInfo[i].UserRodsNumber))
            {
                // A master id missing from AllRodDict is not added to the owned rods, but its
                // number still counts toward MaxCount.
                RodBoxInfo status = null;
                if (AllRodDict.ContainsKey(RodInfo[i].RodMastersId))
                {
                    status = AllRodDict[RodInfo[i].RodMastersId];
                    PossessionRodDict.Add(RodInfo[i].UserRodsNumber, new RodBoxStatus(RodInfo[i].UserRodsNumber, status));
                }
                if(MaxCount < RodInfo[i].UserRodsNumber)
                {
                    MaxCount = RodInfo[i].UserRodsNumber;
                }
            }
        }
        // The sort only scans rod numbers 1..MaxCount. For example, numbers {1, 3, 7} give a scan
        // of 1..7, and a rod numbered 0 stays in the dictionary but not in the sorted list.
        SortPossessionRodList = new List<RodBoxStatus>(GetSortRodDict(PossessionRodDict, MaxCount));

        // Each threshold is checked on its own, so MaxCount 12 reports both ROD5 and ROD10, and
        // this happens again on every InitInfo call, including after each evolution.
        if(MaxCount >= 5)
        {
            AbstractManager<SocialAPIManager>.GetInstance().Report(
                (result) =>
                {
                    if (result)
                    {
                    }
                    else
                    {
                    }
                },
                AchievementIds.GetAchievementId(AchievementIds.AchievementType.POSSESSION_ROD5));
        }

        if (MaxCount >= 10)
        {
            AbstractManager<SocialAPIManager>.GetInstance().Report(
                (result) =>
                {
                    if (result)
                    {
                    }
                    else
                    {
                    }
                },
                AchievementIds.GetAchievementId(AchievementIds.AchievementType.POSSESSION_ROD10));
        }

        if (MaxCount >= 20)
        {
            AbstractManager<SocialAPIManager>.GetInstance().Report(
                (result) =>
                {
                    if (result)
                    {
                    }
                    else
                    {
                    }
                },
                AchievementIds.GetAchievementId(AchievementIds.AchievementType.POSSESSION_ROD20));
        }

        if (MaxCount >= 30)
        {
            AbstractManager<SocialAPIManager>.GetInstance().Report(
                (result) =>
                {
                    if (result)
                    {
                    }
                    else
                    {
                    }
                },
                AchievementIds.GetAchievementId(AchievementIds.AchievementType.POSSESSION_ROD30));
        }
    }

    /// <summary>
    /// Initialize rods.
    /// </summary>
    public void Initialize()
    {
		// Initialize rebuilds the catalog from scratch, reusing the existing containers when
		// present.
		m_ChageInfoFlg = false;

        if (AllRodList != null)
        {
            AllRodList.Clear();
        }
        else
        {
            AllRodList = new List<RodBoxInfo>();
        }
        if(AllRodDict != null)
        {
            AllRodDict.Clear();
        }
        else
        {
            AllRodDict = new Dictionary<int, RodBoxInfo>();
        }

        // Groups every rod definition by its SeriesID and tracks the highest series id seen.
        RodStatus[] status = AbstractManager<RodDefineManager>.GetInstance().GetRodStatuss();
        Dictionary<int, List<RodStatus>> Series_Dict = new Dictionary<int, List<RodStatus>>();
        int MaxSeriesID = 0;
        for (int i = 0; i < status.Length; i++)
        {
            if (!Series_Dict.ContainsKey(status[i].SeriesID))
            {
                Series_Dict.Add(status[i].SeriesID, new List<RodStatus>());
            }
            Series_Dict[status[i].SeriesID].Add(status[i]);
            if(MaxSeriesID < status[i].SeriesID)
            {
                MaxSeriesID = status[i].SeriesID;
            }
        }
        // Series are walked from 1 upward, so definitions with a series id of 0 or below never
        // enter the catalog.
        for (int i = 1; i <= MaxSeriesID; i++)
        {
            if(Series_Dict.ContainsKey(i))
            {
                // Create master data by series.
                Dictionary<int, List<RodStatus>> Num_Dict = new Dictionary<int, List<RodStatus>>();
                // Starts at -1 so that a series whose only extend number is 0 still runs the next
                // loop once.
                int MaxNum = -1;
                for (int iy = 0; iy < Series_Dict[i].Count; iy++)
                {
                    if (!Num_Dict.ContainsKey(Series_Dict[i][iy].SeriesNumber))
                    {
                        Num_Dict.Add(Series_Dict[i][iy].SeriesNumber, new List<RodStatus>());
                    }
                    Num_Dict[Series_Dict[i][iy].SeriesNumber].Add(Series_Dict[i][iy]);
                    if (MaxNum < Series_Dict[i][iy].SeriesNumber)
                    {
                        MaxNum = Series_Dict[i][iy].SeriesNumber;
                    }
                }
                // Create master data by extend number.
                for (int iy = 0; iy <= MaxNum; iy++)
                {
                    // Extend numbers are walked from 0 upward, which puts the base number first
                    // within each series.
                    if(Num_Dict.ContainsKey(iy))
                    {
                        // Create master data by extend rank.
                        Dictionary<int, RodStatus> Rank_Dict = new Dictionary<int, RodStatus>();
                        int MaxRank = -1;
                        for (int ix = 0; ix < Num_Dict[iy].Count; ix++)
                        {
                            // If two definitions share a series, extend number and stage, only the
                            // first is kept in the catalog.
                            if(!Rank_Dict.ContainsKey(Num_Dict[iy][ix].SeriesStage))
                            {
                                Rank_Dict.Add(Num_Dict[iy][ix].SeriesStage, Num_Dict[iy][ix]);
                            }
                            if(MaxRank < Num_Dict[iy][ix].SeriesStage)
                            {
                                MaxRank = Num_Dict[iy][ix].SeriesStage;
                            }
                        }
                        // Walks stages from 0 upward, so catalog order within one extend number is
                        // by stage.
                        for (int ix = 0; ix <= MaxRank; ix++)
                        {
                            if (Rank_Dict.ContainsKey(ix))
                            {
                                List<int> NextID = new List<int>();
                                // BeforeID is 0 for stage 0. For stage 1 it is the first number-0
                                // rod in list order, so a series with a stage 1 rod needs an
                                // extend number 0 entry or this lookup throws. For stage 2 or
                                // higher it is the same number's previous stage, or 0 when that
                                // stage is missing.
                                int BeforeID = 0;
                                if(ix-1 > 0)
                                {
                                    if(Rank_Dict.ContainsKey(ix-1))
                                    {
                                        BeforeID = Rank_Dict[ix - 1].RodMasterID;
                                    }
                                }
                                else if(ix != 0)
                                {
                                    BeforeID = Num_Dict[0][0].RodMasterID;
                                }

                                // The stage 0 rod links forward to one rod per present extend number
                                // 1..MaxNum. It prefers that number's stage 1 rod and otherwise
                                // uses the first rod listed. With numbers 0..2, a base rod gets
                                // two next ids.
                                if (ix == 0)
                                {
                                    for(int j = 1; j <= MaxNum; j++)
                                    {
                                        if (!Num_Dict.ContainsKey(j))
                                        {
                                            continue;
                                        }
                                        int Work = Num_Dict[j][0].RodMasterID;
                                        for(int x = 0; x < Num_Dict[j].Count; x++)
                                        {
                                            if(Num_Dict[j][x].SeriesStage == 1)
                                            {
                                                Work = Num_Dict[j][x].RodMasterID;
                                            }
                                        }
                                        NextID.Add(Work);
                                    }
                                }
                                else if (ix + 1 <= MaxRank && Rank_Dict.ContainsKey(ix + 1))
                                {
                                    // Stages above 0 link only to the next stage of the same
                                    // extend number; the last stage, or one followed by a gap,
                                    // gets an empty array.
                                    NextID.Add(Rank_Dict[ix + 1].RodMasterID);
                                }
                                // For example, base rod A (number 0, stage 0) with number 1
                                // holding B (stage 1) and C (stage 2) gives A: before 0, next [B];
                                // B: before A, next [C]; C: before B, next [].
                                AllRodList.Add(new RodBoxInfo(Rank_Dict[ix], BeforeID, NextID.ToArray()));
                                // Master ids come from RodDefineManager's dictionary keys, so each
                                // id is added once; the entry stored is the object just added to
                                // the list, so both containers share it.
                                AllRodDict.Add(Rank_Dict[ix].RodMasterID, AllRodList[AllRodList.Count - 1]);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sort the list.
    /// </summary>
    /// <returns>The sort rod dictionary.</returns>
    /// <param name="dict"></param>
    RodBoxStatus[] GetSortRodDict(Dictionary<int, RodBoxStatus> dict, int max)
    {
        // Orders the owned rods by series, extend number and stage, using nested dictionaries as
        // buckets.
        List<RodBoxStatus> list = new List<RodBoxStatus>();
        Dictionary<int, Dictionary<int, Dictionary<int, RodBoxStatus>>> SeaSort_Dict = new Dictionary<int, Dictionary<int, Dictionary<int, RodBoxStatus>>>();
        // Gathers owned rods in rod-number order, so when buckets collide below, the lowest rod
        // number wins.
        for (int i = 1; i <= max; i++)
        {
            if (dict.ContainsKey(i))
            {
                list.Add(PossessionRodDict[i]);
            }
        }
        // These maxima span all series, so the inner loops below scan up to the global maximum in
        // every series and skip the gaps.
        int MaxSea = 0;
        int MaxExtendNum = 0;
        int MaxExtendRank = 0;
        for (int i = 0; i < list.Count; i++)
        {
            int Sea = list[i].RodStatus.BaseStatus.SeriesID;
            if(!SeaSort_Dict.ContainsKey(Sea))
            {
                SeaSort_Dict.Add(Sea, new Dictionary<int, Dictionary<int, RodBoxStatus>>());
            }
            int Num = list[i].RodStatus.BaseStatus.SeriesNumber;
            if (!SeaSort_Dict[Sea].ContainsKey(Num))
            {
                SeaSort_Dict[Sea].Add(Num, new Dictionary<int, RodBoxStatus>());
            }
            int Rank = list[i].RodStatus.BaseStatus.SeriesStage;
            // Two owned copies of one rod share series, number and stage, so only one survives.
            // Rod numbers 2 and 5 of the same master id leave just number 2 in the sorted list.
            if (!SeaSort_Dict[Sea][Num].ContainsKey(Rank))
            {
                SeaSort_Dict[Sea][Num].Add(Rank, list[i]);
            }
            if(MaxSea < Sea)
            {
                MaxSea = Sea;
            }
            if(MaxExtendNum < Num)
            {
                MaxExtendNum = Num;
            }
            if(MaxExtendRank < Rank)
            {
                MaxExtendRank = Rank;
            }
        }

        list.Clear();
        // Coordinate with extend number from the smallest extension number.
        for (int i = 1; i <= MaxSea; i++)
        {
            // Series ids below 1 are not visited, so such rods drop out of the sorted list.
            if(SeaSort_Dict.ContainsKey(i))
            {
                for (int iy = 0; iy <= MaxExtendNum; iy++)
                {
                    if (SeaSort_Dict[i].ContainsKey(iy))
                    {
                        for (int ix = 0; ix <= MaxExtendRank; ix++)
                        {
                            if (SeaSort_Dict[i][iy].ContainsKey(ix))
                            {
                                list.Add(SeaSort_Dict[i][iy][ix]);
                            }
                        }
                    }
                }
            }
        }
        // The array is copied into a new list by InitInfo, so later edits to that list do not
        // touch this array.
        return list.ToArray();
    }

    /// <summary>
    /// Gets the rod list that the player has.
    /// </summary>
    /// <returns>The possession rod list.</returns>
    public RodBoxInfo[] GetPossessionRodList()
    {
        // Unwraps each owned entry to its catalog info, keeping the sorted order.
        List<RodBoxInfo> list = new List<RodBoxInfo>();
        for (int i = 0; i < SortPossessionRodList.Count; i++)
        {
            list.Add(SortPossessionRodList[i].RodStatus);
        }
        return list.ToArray();
    }

    /// <summary>
    ///  Whether you have a certain rod check.
    /// </summary>
    /// <returns><c>true</c>, if rod was take, <c>false</c> otherwise.</returns>
    /// <param name="RodID">Rod I.</param>
    public bool CheckTakeRod(int RodID)
    {
        // Scans by master id rather than by the rod-number key, so owning several copies still
        // returns true on the first match.
        Dictionary<int, RodBoxStatus>.KeyCollection keys = PossessionRodDict.Keys;
        RodStatus rod_status = AbstractManager<RodDefineManager>.GetInstance().GetRodStatus(RodID);
        foreach (int key in keys)
        {
            if (PossessionRodDict[key].RodStatus.BaseStatus.RodMasterID == RodID)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Check whether have a same series rod.
    /// </summary>
    /// <returns><c>true</c>, if series rod was checked, <c>false</c> otherwise.</returns>
    /// <param name="RodID">Rod I.</param>
    /// <param name="SeriesID">Series I.</param>
    /// <param name="SeriesNum">Series number.</param>
    public bool CheckSeriesRod(int RodID, int SeriesID, int SeriesNum)
    {
        // Returns true if the rod itself is owned, or if any owned rod in the same series and
        // extend number has a stage other than 0. For example, owning stage 1 of number 2 makes a
        // query for stage 3 of number 2 true, while a stage 0 rod never counts through the series
        // match.
        Dictionary<int, RodBoxStatus>.KeyCollection keys = PossessionRodDict.Keys;
        foreach (int key in keys)
        {
            if (PossessionRodDict[key].RodStatus.BaseStatus.RodMasterID == RodID)
            {
                return true;
            }
            if (PossessionRodDict[key].RodStatus.BaseStatus.SeriesID == SeriesID && PossessionRodDict[key].RodStatus.BaseStatus.SeriesNumber == SeriesNum)
            {
                if (PossessionRodDict[key].RodStatus.BaseStatus.SeriesStage != 0)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Gets the rod lists registered in the game.
    /// </summary>
    /// <returns>The all rod list.</returns>
    public RodBoxInfo[] GetAllRodList()
    {
        // Shows a whole series only when the player owns the first catalog entry of that series;
        // otherwise every rod of that series is left out.
        List<RodBoxInfo> rod_list = new List<RodBoxInfo>();
        // Starts at -1 so the first catalog entry always triggers an ownership check, since
        // catalog series ids start at 1.
        int LastSeriesID = -1;
        bool CheckFlg = true;
        for (int i = 0; i < AllRodList.Count; i++)
        {
            if (AllRodList[i].BaseStatus.SeriesID != LastSeriesID)
            {
                LastSeriesID = AllRodList[i].BaseStatus.SeriesID;
                // The check runs once per series change and its result applies to every following
                // rod of the same series.
                CheckFlg = CheckTakeRod(AllRodList[i].BaseStatus.RodMasterID);
            }
            if (CheckFlg)
            {
                rod_list.Add(AllRodList[i]);
            }
        }
        return rod_list.ToArray();
    }

    /// <summary>
    /// Gets the rod information in particular.
    /// </summary>
    /// <returns>The box info.</returns>
    /// <param name="RodID">Rod I.</param>
    public RodBoxInfo GetBoxInfo(int RodID)
    {
        // Linear search over the catalog; returns null when the id is not defined.
        for (int i = 0; i < AllRodList.Count; i++)
        {
            if (AllRodList[i].BaseStatus.RodMasterID == RodID)
            {
                return AllRodList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Gets the possession rod status.
    /// </summary>
    /// <returns>The possession rod status.</returns>
    /// <param name="RodID">Rod I.</param>
    public RodBoxStatus GetPossessionRodStatus(int RodID)
    {
        // Returns the first owned copy found in dictionary enumeration order, or null when the rod
        // is not owned.
        Dictionary<int, RodBoxStatus>.KeyCollection keys = PossessionRodDict.Keys;
        foreach (int key in keys)
        {
            if (PossessionRodDict[key].RodStatus.BaseStatus.RodMasterID == RodID)
            {
                return PossessionRodDict[key];
            }
        }
        return null;
    }

    /// <summary>
    /// AfterRodID must be in the catalog, since the indexer throws KeyNotFoundException for an
    /// unknown id; the result comes from ItemPossessionManager's material check.
    /// </summary>
    public bool GetAfterMaterialCheck(int AfterRodID)
    {
        if(AbstractManager<ItemPossessionManager>.GetInstance().MaterialCheck(AllRodDict[AfterRodID].BaseStatus.MaterialMasterIDs))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Counts the successors of RodID that the player does not own and whose materials are
    /// available. For example, next ids [B, C] with B owned and C's materials available give 1. It
    /// returns 0 with no candidates and -1 when RodID is not in the catalog.
    /// </summary>
    public int GetMaterialCheck(int RodID)
    {
        int Check = 0;
        if (AllRodDict.ContainsKey(RodID))
        {
            RodBoxInfo Info = AllRodDict[RodID];
            for (int i = 0; i < Info.SeriesAfterRodID.Length; i++)
            {
                RodBoxInfo AfInfo = AllRodDict[Info.SeriesAfterRodID[i]];
                if (!CheckTakeRod(Info.SeriesAfterRodID[i]) && AbstractManager<ItemPossessionManager>.GetInstance().MaterialCheck(AfInfo.BaseStatus.MaterialMasterIDs))
                {
                    Check++;
                }
            }
        }
        else
        {
            Check = -1;
        }

        return Check;
    }

    /// <summary>
    /// Returns at once; Finish or Error is called later from the coroutine.
    /// </summary>
    public void RodEvolutionConnect(int RodID, int EvolutionRodID, Handler Finish, Handler Error)
    {
        StartCoroutine(RodEvolutionConnectCoroutine(RodID, EvolutionRodID, Finish, Error));
    }

    private IEnumerator RodEvolutionConnectCoroutine(int RodID, int EvolutionRodID, Handler Finish, Handler Error)
    {
        // Info must be found; its stage chooses between the extend request and the upgrade
        // request.
        RodBoxInfo Info = GetBoxInfo(RodID);

        // Either API callback sets loop to false, which releases the wait below.
        bool loop = true;
        // The do until you get true if you extend the first rod.
        bool Extend = false;
        // Zero means the request succeeded; any other value is the error code given to the error
        // dialog.
        int errorNum = 0;
        RodExtendReceived extend = null;
        RodUpgradeReceived upgrade = null;
        RodBoxInfo EvolInfo = GetBoxInfo(EvolutionRodID);

        // Shows the connecting message before the first request; the error path shows it again
        // before each retry.
        AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
        do
        {
            // Cleared on each attempt so a retry does not see the previous attempt's error or
            // completion.
            errorNum = 0;
            loop = true;

            // A stage 0 rod is extended by series id and the target's extend number, so
            // EvolutionRodID must be in the catalog. Other stages are upgraded by the player's rod
            // number, which needs the rod to be owned.
            if (Info.BaseStatus.SeriesStage == 0)
            {
                Extend = true;
                RodExtendPost post = new RodExtendPost();
                post.SetRodSeriesMastersId(Info.BaseStatus.SeriesID);
                post.SetExtendNumber(EvolInfo.BaseStatus.SeriesNumber);
                AbstractManager<APIManager>.GetInstance().RodExtend(new HandlerRodExtendReceive(
                (RodExtendReceived receive) =>
                {
                    extend = receive;
                    loop = false;
                }),
                new HandlerINT((int e) =>
                {
                    errorNum = e;
                    loop = false;
                }),
                post);
            }
            else
            {
                // Null when RodID is not owned, so the upgrade path needs an owned rod.
                RodBoxStatus pInfo = GetPossessionRodStatus(RodID);
                RodUpgradePost post = new RodUpgradePost();
                post.SetUserRodsNumber(pInfo.Number);
                AbstractManager<APIManager>.GetInstance().RodUpgrade(new HandlerRodUpgradeReceive(
                (RodUpgradeReceived receive) =>
                {
                    upgrade = receive;
                    loop = false;
                }),
                new HandlerINT((int e) =>
                {
                    errorNum = e;
                    loop = false;
                }),
                post);
            }

            // Yields one frame at a time until a callback arrives.
            while (loop)
            {
                yield return 0;
            }

            if (errorNum != 0)
            {
                AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
                bool e_loop = true;
                ErrorExecute retry = ErrorExecute.None;
                // The dialog reports the player's choice through this callback; the loop below
                // waits for it.
                AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck(errorNum, (ErrorExecute x) =>
               {
                    retry = x;
                    e_loop = false;
                });
                while (e_loop)
                {
                    yield return 0;
                }

                // BackToTitle ends the coroutine without calling Finish or Error. None (an error the
                // player only acknowledged) leaves the loop with no response, which leads to Error.
                // Any other choice sends the request again.
                if (retry == ErrorExecute.BackToTitle)
                {
                    yield break;
                }
                else if (retry == ErrorExecute.None)
                {
                    break;
                }
                // Retry path: the connecting message is shown again and the do loop resends the
                // request.
                AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
            }
            else
            {
                // Success ends the request loop with the response stored by the callback.
                break;
            }
        }
        while (true);

        // Closes the dialog window before the response is applied.
        AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
        // Stays true unless a response arrived for the path that was taken, so an acknowledged
        // error ends in Error.
        bool error_Finish = true;
        if (Extend)
        {
            if(extend != null)
            {
                AbstractManager<PlayerInfoManager>.GetInstance().InitializeUserData(extend.UserStatus);
                // Rebuilds ownership from the server's list, which also sends the achievement
                // reports again.
                InitInfo(extend.MergeUserRods);
                AbstractManager<ItemPossessionManager>.GetInstance().Initialize(extend.UserRodMaterials);
                error_Finish = false;
            }
        }
        else
        {
            if (upgrade != null)
            {
                AbstractManager<PlayerInfoManager>.GetInstance().InitializeUserData(upgrade.UserStatus);
                InitInfo(upgrade.MergeUserRods);
                AbstractManager<ItemPossessionManager>.GetInstance().Initialize(upgrade.UserRodMaterials);
                // Only the upgrade response refreshes the team list as well.
                AbstractManager<PlayerInfoManager>.GetInstance().InitializeUnitMonster(upgrade.UserTeamList);
                error_Finish = false;
            }
        }

        // Exactly one of Error or Finish runs here; the BackToTitle exit never reaches this point.
        if(error_Finish)
        {
            Error();
        }
        else
        {
            Finish();
        }
    }
}

/// <summary>
/// Rod box status.
/// </summary>
public class RodBoxStatus
{
    /// <summary>
    /// The level.
    /// </summary>
    int level;
    /// <summary>
    /// The number.
    /// </summary>
    int num;

    /// <summary>
    /// The rod status.
    /// </summary>
    public RodBoxInfo RodStatus;

    /// <summary>
    /// Initializes a new instance of the <see cref="RodBoxStatus"/> class.
    /// </summary>
    /// <param name="Num">Number.</param>
    /// <param name="status">Rod.</param>
    public RodBoxStatus(int Num, RodBoxInfo status)
    {
        // Stores a reference to the catalog entry, so it is the same object held in AllRodList.
        this.RodStatus = status;
        // The player's rod number, which is the PossessionRodDict key and the value sent in
        // upgrade requests.
        num = Num;
    }

    /// <summary>
    /// Gets the level.
    /// </summary>
    /// <value>The level.</value>
    public int Level
    {
        get { return level; }
    }

    /// <summary>
    /// Gets the number.
    /// </summary>
    /// <value>The number.</value>
    public int Number
    {
        get { return num; }
    }
}

/// <summary>
/// Rod box info.
/// </summary>
public class RodBoxInfo
{
    /// <summary>
    /// The base status.
    /// </summary>
    public RodStatus BaseStatus;
    /// <summary>
    /// The pre-series rod I.
    /// </summary>
    public int SeriesBeforeRodID;
    /// <summary>
    /// And the series rod ID rear.
    /// </summary>
    public int[] SeriesAfterRodID;

    /// <summary>
    /// Initializes a new instance of the <see cref="RodBoxInfo"/> class.
    /// </summary>
    /// <param name="status">Status.</param>
    /// <param name="BeforeRodID">Before rod I.</param>
    /// <param name="AfterRodID">After rod I.</param>
    public RodBoxInfo(RodStatus status, int BeforeRodID, int[] AfterRodID)
    {
        // Initialize sets 0 when there is no previous rod and always passes an array, which may be
        // empty, for the following rods.
        SeriesBeforeRodID = BeforeRodID;
        SeriesAfterRodID = AfterRodID;
        BaseStatus = status;
    }
}
