/*
 * Shows one OK-only window for each accumulated-point threshold crossed by the latest gain. The
 * point before the gain is the current point minus the gained point. Event point reward masters
 * whose NeedValue falls in that range each get a message built from the matching received items.
 * The windows open one at a time, each waiting for OK, and Finish runs last.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;

/// <summary>
/// 累計ポイントの報酬メッセージ出力
/// </summary>
public class HomeCommand118 : HomeCommandBase {

    /// <summary>
    /// 報酬メッセージ群
    /// </summary>
    List<String> reward_messages;

    public override int ID { get { return 117; } }

    public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish) {

        reward_messages = new List<string>();
        model.StartCoroutine(ShowRewardMessageCoroutine(Finish));
    }

    private IEnumerator ShowRewardMessageCoroutine(Handler Finish) {

        CAccumulationPointRewardItemList[] rewards = AbstractManager<QuestManager>.GetInstance().GetAccumulationRewards();
        int point = AbstractManager<QuestManager>.GetInstance().GetRankingInfo() != null ?
            AbstractManager<QuestManager>.GetInstance().GetRankingInfo().AcquirePoint : 0;
        int get_point = AbstractManager<QuestManager>.GetInstance().GetRankingPoint();
        CAccumulationPointRewardMasters[] pointRewardList = AbstractManager<RankingManager>.GetInstance().GetAccumulationPointRewardMasters((int)RankingManager.RankingType.Event);

        // With no received reward items, no window opens and Finish runs straight away.
        if (rewards.Length > 0) {

            int win_size;
            // Example: 1200 points now with 300 just gained gives old_point 900. Masters needing
            // 1000 or 1200 are picked; those needing 900 or 1300 are not.
            SetContainsPointReward(point - get_point, point, pointRewardList, rewards, out win_size);

            //--------------------------------------------------------
            // 獲得している累積の報酬を通知表示
            for (int i = 0; i < reward_messages.Count; i++) {

                bool loop = true;
                AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen(win_size, reward_messages[i], SimpleWindowManager.ButtonType.OK_Only, (int x) => {

                    loop = false;
                    AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
                });

                AbstractManager<SoundManager>.GetInstance().PlaySound(5);	//決定音

                while (loop) {
                    yield return 0;
                }
            }
        }

        Finish.Invoke();
    }

    /// <summary>
    /// 含めた報酬を存在チェックしてメッセージバッファにセット
    /// </summary>
    void SetContainsPointReward(int old_point, int now_point, CAccumulationPointRewardMasters[] masters,
        CAccumulationPointRewardItemList[] items, out int win_size) {

        int now_count = 0;
        List<CAccumulationPointRewardMasters> set_masters = new List<CAccumulationPointRewardMasters>();

        if (masters != null) {

            // 使用できそうな報酬を拾い上げる
            for (int i = 0; i < masters.Length; i++) {
                // The lower bound is exclusive: a threshold equal to old_point was already reached
                // before this gain and is skipped.
                if (masters[i].NeedValue > old_point && masters[i].NeedValue <= now_point) {
                    set_masters.Add(masters[i]);
                }
            }

            //-------------------------------------------------
            // 存在する報酬をアイテムが含むか判定しメッセージバッファにセット

            now_count = 0;

            for (int i = 0; i < set_masters.Count; i++) {
                StringBuilder builder = new StringBuilder();
                builder.AppendFormat("^m05【累計{0}ポイント達成！】<br>", set_masters[i].NeedValue);
                builder.AppendLine("^m00報酬として^m07");

                for (int j = 0; j < set_masters[i].ItemList.Length; j++) {

                    // An item line is added only when category, master ID and quantity all equal
                    // the next unmatched item. The first mismatch ends this master's list, and
                    // now_count carries over to the next master.
                    if (set_masters[i].ItemList[j].ItemCategoryTypeMastersId == items[now_count].ItemCategoryMastersId
                         && set_masters[i].ItemList[j].MastersId == items[now_count].MastersId &&
                         set_masters[i].ItemList[j].Value == items[now_count].Quantity) {

                        string name = AbstractManager<ItemDefineManager>.GetInstance().GetItemName(items[now_count].ItemCategoryMastersId, items[now_count].MastersId);
                        string value = items[now_count].Quantity.ToString();
                        builder.AppendLine(name + "×" + value);
                        now_count++;
                    }
                    else {
                        break;
                    }
                }

                builder.AppendLine("<br>^m00やったね！<br>ポイント報酬をプレゼント！");
                builder.Append("＊この報酬はすでに反映されています。<br><br><br>");

                reward_messages.Add(builder.ToString());
            }
        }

        // メッセージウィンドウサイズを決める
        if (now_count < 3) {
            win_size = 1;
        }
        else {
            win_size = 2;
        }
    }

}
