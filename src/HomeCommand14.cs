/// <summary>
/// クエストマップ（エリアマップ）
/// </summary>
public class HomeCommand14 : HomeCommandBase {
    public override int ID { get { return 13; } }

    public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID,
        tk2dButton CallButton, Handler Finish) {
        // kind[0] goes to SetNowQuestID as the quest list index after the selection sound. Finish
        // runs straight after, with no waiting.
        int QuestListIndex = kind[0];

        AbstractManager<SoundManager>.GetInstance().PlaySound("SE_ZIP_0002");

        AbstractManager<QuestManager>.GetInstance().SetNowQuestID(QuestListIndex);
        Finish.Invoke();
    }
    
}
