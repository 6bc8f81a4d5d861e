/// <summary>
/// 冒険エリア
/// </summary>
public class HomeCommand13 : HomeCommandBase {
    public override int ID { get { return 12; } }

    public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID,
        tk2dButton CallButton, Handler Finish) {

        /*
            0 kakosection
		    1 sectionlist
		    2 world
		*/
        int kakosectionIndex = kind[0];
        // kind must hold at least three indices, in the order the block comment lists. All three
        // go to SetNowAreaID after the selection sound, and Finish runs synchronously.
        int chapterIndex = kind[1];
        int sectionIndex = kind[2];

        AbstractManager<SoundManager>.GetInstance().PlaySound("SE_ZIP_0002");

        // エリア選択時
        AbstractManager<QuestManager>.GetInstance().SetNowAreaID(kakosectionIndex, chapterIndex, sectionIndex);

        Finish.Invoke();
    }
    
}
