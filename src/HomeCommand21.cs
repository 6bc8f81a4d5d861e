/*
 * Plays the post-quest result sequence in order. It animates the earned player EXP filling the
 * rank gauge, then commits the result data and shows a rank-up panel if the rank rose. It then
 * plays a first-clear animation for each such mission and shows one combined reward message. Exec
 * only starts ResultCoroutine, which waits on every callback through local flags polled once per
 * frame. Max stamina, cost and friend limit are read before and after ResultUserDataReflection, so
 * those reads must stay on either side of that call. Finish runs after the friend-application
 * control is set and the main view refreshed.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class HomeCommand21 : HomeCommandBase
{
    /// <summary>
    /// Bit flags for the reward groups collected in one result. AllClear names the combination of
    /// all three bits, and the switch below matches exact combinations of them.
    /// </summary>
    [Flags]
    private enum GetReward {
        None = 0,
        FirstClear = 1,
        MissionClear = 2,
        Complete = 4,
        AllClear = FirstClear | MissionClear | Complete,
    };

    /// <summary>
    /// Message key passed to ShowSystemMessage; sub_id picks the variant shown under this key.
    /// </summary>
    private const string RewardMessage = "clear_reward";

    /// <summary>
    /// Both fields live on the command instance; obtain_reward is cleared before each result's
    /// rewards are collected.
    /// </summary>
    private int sub_id = 0;
    GetReward obtain_reward = GetReward.None;

    public HomeCommand21()
    {
    }

    public override int ID
    {
        get
        {
            return ((int)HomeCommandFactory.HomeCommandType.QUEST_RESULT_CHECK);
        }
    }

    public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton,Handler Finish)
    {
        CoroutineObject.StartCoroutine(ResultCoroutine(Finish));
    }

    private IEnumerator ResultCoroutine(Handler Finish)
    {
        int Rank = AbstractManager<PlayerInfoManager>.GetInstance().MyRank;
        int rankOld = Rank;
        int GetExp = AbstractManager<QuestManager>.GetInstance().GetResultExp();
        // EXP already earned inside the current rank: total EXP minus the cumulative EXP needed to
        // reach this rank.
        int GetNowEXP = AbstractManager<PlayerInfoManager>.GetInstance().MyExp - AbstractManager<PlayerInfoManager>.GetInstance().GetAllPlayerEXP(Rank);
        // Remaining EXP to the next rank. For example, a 200-EXP span with 50 earned leaves 150.
        int NextEXP = AbstractManager<PlayerInfoManager>.GetInstance().GetNextPlayerEXP(Rank) - GetNowEXP;
        // Full width of the current rank's span, used as the denominator of the gauge fill ratio.
        int AllEXP = AbstractManager<PlayerInfoManager>.GetInstance().GetNextPlayerEXP(Rank);
        // addRank starts at 1 so that Rank + addRank - 1 shows the current rank until the gauge
        // rolls over.
        int addRank = 1;
        int PlusExp = 0;
        int MaxRank = AbstractManager<PlayerInfoManager>.GetInstance().GetMaxPlayerRank();

        // Sets the friend-application control to its (0, 0) state for the whole sequence. The last
        // step sets it again with 1 as the first argument.
        commandEvent.ResultFriendApplicationActive(0, 0);

        if (Rank != MaxRank)
        {
            // Draws the starting gauge. The fill ratio is the earned part over the span, so (200 -
            // 150) / 200 gives 0.25. At max rank no gauge is drawn at all.
            commandEvent.ResultNextExpEffectEvent(GetExp, NextEXP - PlusExp, (AllEXP - (NextEXP - PlusExp)) / (float)AllEXP, Rank + addRank - 1);
        }

        bool loop = true;
        // Waits for clear animation (0, 0) to finish before the EXP count-up starts.
        commandEvent.Clear01PlayAnimeEvent(0, 0, () => { loop = false; });
        while (loop) { yield return 0; }


        if (Rank != MaxRank)
        {
            // Counts down one EXP per frame from the full gain to zero, moving the gauge each
            // step. i runs up to GetExp inclusive, so a gain of 0 still draws one frame.
            for (int i = 0; i <= GetExp; i++)
            {
                commandEvent.ResultNextExpEffectEvent(GetExp - i, NextEXP - PlusExp, (AllEXP - (NextEXP - PlusExp)) / (float)AllEXP, Rank + addRank - 1);
                // When the remaining amount reaches zero, the gauge rolls over to the next rank's
                // span and PlusExp restarts. The loop stops once the displayed rank would reach
                // MaxRank.
                if (NextEXP - PlusExp <= 0)
                {
                    NextEXP = AbstractManager<PlayerInfoManager>.GetInstance().GetNextPlayerEXP(Rank + addRank);
                    AllEXP = AbstractManager<PlayerInfoManager>.GetInstance().GetNextPlayerEXP(Rank + addRank);

                    PlusExp = 0;

                    addRank += 1;
                    if (Rank + addRank == MaxRank) { break; }
                }

                // Holding the primary mouse button skips the rest of the count-up. The gauge is
                // redrawn from the result data below whenever ResultNextExp is not 0.
                if (Input.GetMouseButton(0))
                {
                    // 一定以上は処理しない
                    break;
                }
                yield return 0;
                // PlusExp grows after the yield, so each new frame shows one more point taken off
                // NextEXP.
                PlusExp += 1;
            }
        }

        // These old limits must be read before ResultUserDataReflection so the rank-up panel can
        // show old and new values side by side.
        int myMaxSutaminaOld = AbstractManager<PlayerInfoManager>.GetInstance().MaxStamina;
        int myCostOld = AbstractManager<PlayerInfoManager>.GetInstance().MyMaxCost;
        int myFriendLimitOld = AbstractManager<PlayerInfoManager>.GetInstance().MyFriendLimit;

        // ユーザーレベルの取得
        Rank = AbstractManager<QuestManager>.GetInstance().GetResultRank();
        // 次経験値
        int ResultNextExp = AbstractManager<QuestManager>.GetInstance().GetResultNextExp();
        // Redraws the gauge from the result's rank and remaining EXP, which replaces whatever the
        // skipped or rolled-over animation left. It is not redrawn when ResultNextExp is 0.
        if (ResultNextExp != 0)
        {
            // 最大値
            AllEXP = AbstractManager<PlayerInfoManager>.GetInstance().GetNextPlayerEXP(Rank);
            commandEvent.ResultNextExpEffectEvent(0, ResultNextExp, (AllEXP - ResultNextExp) / (float)AllEXP, Rank);
        }

        // データ反映 
        AbstractManager<PlayerInfoManager>.GetInstance().ResultUserDataReflection();
        yield return 0;

        // Compares the rank from before the quest with the result rank, not with the animated
        // rank.
        if (rankOld < Rank)
        {   // ランクアップ
            GameObject objQuestRankUp = AbstractManager<HomeEffectFactory>.GetInstance().CreateEffect(HomeEffectPrefabsModel.HomeEffectName.QuestRankUp);
            if (objQuestRankUp != null)
            {
                objQuestRankUp.SetActive(true);
                AbstractManager<SoundManager>.GetInstance().StartupSoundTriggers(objQuestRankUp);

                HomeQuestRankUpModel ViewModels = objQuestRankUp.GetComponent<HomeQuestRankUpModel>();
                if (ViewModels != null)
                {
                    bool isWait = true;

                    // The OK handler only clears the wait flag and plays a sound. It is detached
                    // again after the wait below.
                    tk2dButton.ButtonHandlerDelegate btnEvent = (tk2dButton btn) =>
                    {
                        isWait = false;
                        AbstractManager<SoundManager>.GetInstance().PlaySound(2);
                    };
                    ViewModels.OkButton.ButtonDownEvent += btnEvent;

                    int myMaxSutaminaNew = AbstractManager<PlayerInfoManager>.GetInstance().MaxStamina;
                    int myCostNew = AbstractManager<PlayerInfoManager>.GetInstance().MyMaxCost;
                    int myFriendLimitNew = AbstractManager<PlayerInfoManager>.GetInstance().MyFriendLimit;

                    ViewModels.RankTextOld.text = rankOld.ToString();
                    ViewModels.RankTextNew.text = Rank.ToString();

                    ViewModels.StaminaTextOld.text = myMaxSutaminaOld.ToString();

                    ViewModels.TeamCostTextOld.text = myCostOld.ToString();

                    ViewModels.FriendMaxOld.text = myFriendLimitOld.ToString();

                    // A limit that did not change takes the old label's color. Only changed values
                    // keep the new label's own color.
                    if (myMaxSutaminaOld == myMaxSutaminaNew)
                    {
                        ViewModels.StaminaTextNew.color = ViewModels.StaminaTextOld.color;
                    }

                    ViewModels.StaminaTextNew.text = myMaxSutaminaNew.ToString();

                    if (myCostOld == myCostNew)
                    {
                        ViewModels.TeamCostTextNew.color = ViewModels.TeamCostTextOld.color;
                    }

                    ViewModels.TeamCostTextNew.text = myCostNew.ToString();

                    if (myFriendLimitOld == myFriendLimitNew)
                    {
                        ViewModels.FriendMaxNew.color = ViewModels.FriendMaxOld.color;
                    }

                    ViewModels.FriendMaxNew.text = myFriendLimitNew.ToString();

                    Collider col = ViewModels.OkButton.GetComponent<Collider>();

                    // Blocks here until the OK button is pressed.
                    while (isWait) { yield return 0; }

                    ViewModels.OkButton.ButtonDownEvent -= btnEvent;
                }

                // Sound triggers are shut down before the panel is deactivated and destroyed,
                // whether or not it carried a HomeQuestRankUpModel.
                AbstractManager<SoundManager>.GetInstance().ShutdownSoundTriggers(objQuestRankUp);
                objQuestRankUp.SetActive(false);
                GameObject.Destroy(objQuestRankUp);
            }
        }

        StageInfo Info = AbstractManager<QuestManager>.GetInstance().GetNowSelectStageInfo();

        // Each mission cleared for the first time plays its own animation in turn. Mission 1, 2
        // and 3 map to second arguments 0, 1 and 2.
        if (Info.Mission1FirstClear)
        {
            loop = true;
            commandEvent.Clear01PlayAnimeEvent(1, 0, () => { loop = false; });
            while (loop) { yield return 0; }
        }
        if (Info.Mission2FirstClear)
        {
            loop = true;
            commandEvent.Clear01PlayAnimeEvent(1, 1, () => { loop = false; });
            while (loop) { yield return 0; }
        }
        if (Info.Mission3FirstClear)
        {
            loop = true;
            commandEvent.Clear01PlayAnimeEvent(1, 2, () => { loop = false; });
            while (loop) { yield return 0; }
        }

        // AllClear uses each mission's overall clear state, not its first-clear state, and it
        // decides how the mission reward array is read.
        bool AllClear = Info.Mission1Clear && Info.Mission2Clear && Info.Mission3Clear;

        CMergeDirectiveRewards[] Reward = AbstractManager<QuestManager>.GetInstance().GetResultMissionInfo();
        CMergeFirstClearReward FirstReward = AbstractManager<QuestManager>.GetInstance().GetResultMergeFirstClearReward();
        List<string> Arguments = new List<string>();
        // Reset here so that flags from an earlier run of this same instance do not carry into
        // this result.
        obtain_reward = GetReward.None;

        // Arguments is filled as name and quantity pairs in reward order: the first-clear reward
        // first, then the mission rewards.
        if (FirstReward != null) {
            ItemInfoModelBase model = AbstractManager<ItemDefineManager>.GetInstance().GetItemInfo(
                FirstReward.ItemCategoryTypeMastersIdFirstClear,
                FirstReward.MastersId
                );
            Arguments.Add(model.Name);
            Arguments.Add(FirstReward.Quantity.ToString());
            obtain_reward |= GetReward.FirstClear;
        }

        if (Reward != null && Reward.Length > 0)
        {
            CMergeDirectiveRewards AchievementReward = null;
            // With all missions cleared, the last Reward entry is the completion reward and the
            // entries before it are mission rewards. A single entry sets only Complete. For
            // example, 3 entries give pairs from entries 0 and 1 under MissionClear, then entry 2
            // under Complete.
            if (AllClear) {
                if (Reward.Length > 1) {
                    obtain_reward |= GetReward.MissionClear;
                    for (int i = 0; i < Reward.Length - 1; i++) {
                        ItemInfoModelBase itemModel = AbstractManager<ItemDefineManager>.GetInstance().GetItemInfo(
                            Reward[i].ItemCategoryTypeMastersId,
                            Reward[i].MastersId
                            );
                        Arguments.Add(itemModel.Name);
                        Arguments.Add(Reward[i].Value.ToString());
                    }
                }
                obtain_reward |= GetReward.Complete;
                AchievementReward = Reward[Reward.Length - 1];
                ItemInfoModelBase model = AbstractManager<ItemDefineManager>.GetInstance().GetItemInfo(
                    AchievementReward.ItemCategoryTypeMastersId,
                    AchievementReward.MastersId
                    );
                Arguments.Add(model.Name);
                Arguments.Add(AchievementReward.Value.ToString());
            } else {
                // Without a full clear, every entry counts as a mission reward.
                obtain_reward |= GetReward.MissionClear;
                for (int i = 0; i < Reward.Length; i++) {
                    ItemInfoModelBase model = AbstractManager<ItemDefineManager>.GetInstance().GetItemInfo(
                        Reward[i].ItemCategoryTypeMastersId,
                        Reward[i].MastersId
                        );
                    Arguments.Add(model.Name);
                    Arguments.Add(Reward[i].Value.ToString());
                }
            }
        }

        // Matches the exact flag combination. For example, a first-clear reward plus two mission
        // rewards gives FirstClear | MissionClear with Reward.Length 2, so sub_id is 2.
        switch (obtain_reward) {
            case GetReward.FirstClear:
                sub_id = 0;		// クエストクリア後のメッセージ 初回クリア報酬のみ
                break;
            case GetReward.MissionClear:  // 一部達成
                // Reward is not null here, because MissionClear is only ever set inside the Reward
                // check above.
                if (Reward.Length == 1) {
                    sub_id = 7;		// クエストクリア後のメッセージ 基本ミッション一部達成報酬のみ
                } else {
                    sub_id = 8;		// クエストクリア後のメッセージ 基本ミッション一部達成報酬のみ
                }
                break;
            case GetReward.AllClear:
                sub_id = 3;		// クエストクリア後のメッセージ 初回クリア報酬 + 基本ミッション全達成報酬(初回クリア報酬 + 基本ミッション全達成報酬（宝箱付き）)
                break;
            case GetReward.FirstClear | GetReward.MissionClear:
                if (Reward.Length == 1) {
                    sub_id = 1;		// クエストクリア後のメッセージ 初回クリア報酬 + 基本ミッション1種達成報酬(初回クリア報酬 + 基本ミッション1種達成報酬)
                } else {
                    sub_id = 2;		// クエストクリア後のメッセージ 初回クリア報酬 + 基本ミッション一部達成報酬(報酬 × 2種類)
                }
                break;
            case GetReward.Complete:
            case GetReward.MissionClear | GetReward.Complete:
                // With missions and completion only, or completion alone, the variant follows the
                // reward count, e.g. 2 entries give 4.
                sub_id = Reward.Length + 2;
                break;
        }

        // The reward message is skipped entirely when nothing was collected.
        if (obtain_reward != GetReward.None) {


            loop = true;
            // Only the callback clears loop. The window is then closed explicitly once the wait
            // ends.
            AbstractManager<SystemMessageManager>.GetInstance().ShowSystemMessage(
                RewardMessage,
                sub_id,
                (x) =>
                {
                    loop = false;
                },
                Arguments.ToArray() // 取ったアイテムだけ配列にする
            );

            AbstractManager<SoundManager>.GetInstance().PlaySound(5);
            while (loop) { yield return 0; }

            AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
        }

        FriendHelperStatusModel NowHelper = AbstractManager<FriendHelperManager>.GetInstance().GetSelectHelperInfo();
        // The final friend-application state depends on the selected helper: 2 when FriendFlg is
        // set, 1 otherwise.
        if (NowHelper.FriendFlg)
        {
            commandEvent.ResultFriendApplicationActive(1, 2);
        }
        else
        {
            commandEvent.ResultFriendApplicationActive(1, 1);
        }

        AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain(false, false);

        yield return 0;
        Finish();
    }

    private void PlaySound(int sid)
    {
        AbstractManager<SoundManager>.GetInstance().PlaySoundZSID(sid);
    }
}
