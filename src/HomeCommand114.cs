/*
 * Opens the ranking screen. When kind[0] is 0, it reads the event world for the first target
 * section of the current area. If that world's RankingFlag is off and it has term masters,
 * RankingManager is loaded with those masters, their point rewards and the Event ranking type, and
 * the code moves to the ExtraView ranking state. Any other kind[0] only selects the Ranking reward
 * view before the same move. When the home-menu path does not set up the ranking, the
 * event-ranking force-jump command runs instead, with arguments {1, setBTab}.
 */
using System;
using UnityEngine;

/// <summary>
/// ランキング画面に遷移
/// </summary>
public class HomeCommand114 : HomeCommandBase
{
	public override int ID { get { return 113; } }

	public override void Exec (HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID,
		tk2dButton CallButton, Handler Finish)
	{
		// Chooses between the ExtraView ranking transition and the force-jump fallback; it stays
		// false whenever the home-menu path skips setup, including a null area or world.
		bool ischeck = false;
        // Tab passed to the force-jump. It stays 1 unless the world has RankingFlag set and is not
        // a DailyRanking type; such a non-daily world sends {1, 2}.
        int setBTab = 1;

        if (kind[0] == 0) { // ホームメニューから
            // クエストマネージャにあるイベントワールド情報から、イベントエリアの最初のクエストのイベントワールドIDを取得
            AreaInfo areainfo = AbstractManager<QuestManager>.GetInstance().NowAreaInfo;
            if (areainfo != null) {
                // Only the first target section is consulted, and the array is indexed with no
                // length check, so it must hold at least one entry.
                int sectionID = areainfo.TargetSectionIDs[0];

                EventWorldInfo world_info = AbstractManager<QuestManager>.GetInstance().GetEventWorldInfo(sectionID);

                if (world_info != null) {
                    if (!world_info.RankingFlag) {

                        // With RankingFlag off but no term masters, ischeck stays false and the
                        // force-jump runs with tab 1.
                        if (world_info.RankingTermMasters != null) {

                            AbstractManager<RankingManager>.GetInstance().Initialize();
                            AbstractManager<RankingManager>.GetInstance().SetVisibleBG(true);

                            AbstractManager<RankingManager>.GetInstance().SetMergeRankingQuestTermMasters(world_info.RankingTermMasters);

                            // 累計ポイント
                            AbstractManager<RankingManager>.GetInstance().SetAccumulationPointRewardMasters(2, world_info.RankingTermMasters.AccumulationPointRewardMasters);

                            // ランキング報酬
                            AbstractManager<RankingManager>.GetInstance().SetRankingRewardMaster(2, null);

                            // ランキングの種類
                            AbstractManager<RankingManager>.GetInstance().SetNowRankingType(RankingManager.RankingType.Event);

                            // 各ランキングの情報
                            AbstractManager<RankingManager>.GetInstance().SetDetailInfo(2, world_info.RankingTermMasters);

                            // 累計ポイント表示
                            AbstractManager<RankingManager>.GetInstance().SetEventPoint(world_info.RankingTermMasters.AcquirePoint);

                            // どっちの報酬を使用するのか
                            AbstractManager<RankingManager>.GetInstance().SetViewableRewardRewardType(RankingManager.ViewReward.Point);

                            // 初回の表示位置
                            AbstractManager<RankingManager>.GetInstance().InitScrollPostion = true;

                            ischeck = true;
                        }
                    }
                    else if (world_info.Type == QuestManager.QuestType.DailyRanking) {
                        setBTab = 1;
                    }
                    else {
                        setBTab = 2;
                    }
                }
            }
        }
        else {
            ischeck = true;
            // ポイントランキングへ
            AbstractManager<RankingManager>.GetInstance().SetViewableRewardRewardType(RankingManager.ViewReward.Ranking);
        }

		if (ischeck) {
            // ランキング表示
			commandEvent.HomeInnerTransEvent (null, HomeFactory.HomeScreenType.ExtraView, (int)HomeFactory.ExtraviewStateViewType.Ranking, -1, null, true, Finish);
		} else {
            // 特設ランキングへ移動
            AbstractManager<HomeInnerScreenManager>.GetInstance().CommandExec(HomeFactory.HomeScreenType.none, 0, (int)HomeFactory.HomeCommandType.CommandHomeMenu_EventRankingForceJump, new int[] { 1, setBTab }, null, Finish);
        }
	}

}
