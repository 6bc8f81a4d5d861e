/// <summary>
/// クエストセクションの選択
/// </summary>
public class HomeCommand12 : HomeCommandBase {
    public override int ID { get { return 11; } }

    public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID,
        tk2dButton CallButton, Handler Finish) {

        // クエスト用にキー入力しているのでクエストが有効かどうかの値が必要
        int kind_num = kind[0];
        int nowchapterID = AbstractManager<QuestManager>.GetInstance().NowChapterID;
        bool[] open_num = AbstractManager<QuestManager>.GetInstance().GetWorldOpen(nowchapterID);
        int open_count = 0;
        int[] open_true_list = new int[open_num.Length];
        // Collects open world indices from last to first. For open flags {true, false, true} the
        // list becomes {2, 0}, and a kind[0] of 0 picks world 2.
        for (int i = open_num.Length - 1; i >= 0; i--) {
            if (open_num[i]) {
                open_true_list[open_count] = i;
                open_count++;
            }
        }

        // クエストセクションの切り出し
        AbstractManager<QuestManager>.GetInstance().SetNowSectionNumber(open_true_list[kind_num]);

        Finish.Invoke();
    }
    
}
