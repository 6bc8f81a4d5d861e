/// <summary>
/// Fills the ranking result screen on every registered view model. It shows the area and stage name
/// on two lines, the raw current ranking points, and the best points and rank, which are 0 when no
/// ranking info exists. It picks the daily or event title by quest type, and shows only the
/// current-points new-record marker from the record flag. Finish is called right away.
/// </summary>
public class HomeQuestClear04ViewController : HomeViewControllerBase {
    
    private System.Collections.Generic.List<HomeQuestClear04ViewModel> ViewModels;
    
    public HomeQuestClear04ViewController(PlayerInfoManager.UIStatusParameter type, UnityEngine.MonoBehaviour CoroutineObj) : 
            base(type, CoroutineObj) {
        this.ViewModels = new System.Collections.Generic.List<HomeQuestClear04ViewModel>();
    }
    
    public override void AddModel(HomeInnerUIStatusValueModel m) {
        base.AddModel(m);
        HomeQuestClear04ViewModel model = m.ValueObject.GetComponent<HomeQuestClear04ViewModel>();
        this.ViewModels.Add(model);
    }
    
    public override void ViewUpdate(bool GraphicReflesh, Handler Finish) {
        base.ViewUpdate(GraphicReflesh, null);
        QuestInfo quest = AbstractManager<QuestManager>.GetInstance().GetQuestInfo();
        for (int i = 0; (i < this.ViewModels.Count); i++) {
            for (int ii = 0; (ii < this.ViewModels[i].QuestName.Length); ii++) {
                this.ViewModels[i].QuestName[ii].text = (quest.Area_Info.AreaName + ("\n" + quest.Stage_Info.Master.Name));
            }
            for (int ii = 0; (ii < this.ViewModels[i].Weight.Length); ii++) {
                // Points are written unscaled with the default format, unlike the divided daily
                // display used on the Clear03 screen.
                this.ViewModels[i].Weight[ii].text = AbstractManager<QuestManager>.GetInstance().GetRankingPoint().ToString();
            }
            CMergeUserRanking range = AbstractManager<QuestManager>.GetInstance().GetRankingInfo();
            bool flg = AbstractManager<QuestManager>.GetInstance().GetRankingPointNewRecode();
            int max = 0;
            int rank = 0;
            if ((range != null)) {
                max = range.AcquirePoint;
                rank = range.OrderNo;
            }
            for (int ii = 0; (ii < this.ViewModels[i].MaxWeight.Length); ii++) {
                this.ViewModels[i].MaxWeight[ii].text = max.ToString();
            }
            for (int ii = 0; (ii < this.ViewModels[i].Ranking.Length); ii++) {
                this.ViewModels[i].Ranking[ii].text = rank.ToString();
            }
            // Daily ranking quests show the daily title and hide the event title; every other
            // quest type does the reverse.
            if ((quest.QuestType == QuestManager.QuestType.DailyRanking)) {
                this.ViewModels[i].DailyTitleRoot.SetActive(true);
                this.ViewModels[i].EventTitleRoot.SetActive(false);
            }
            else {
                this.ViewModels[i].DailyTitleRoot.SetActive(false);
                this.ViewModels[i].EventTitleRoot.SetActive(true);
            }
            this.ViewModels[i].MaxWeightNewRecode.SetActive(false);
            this.ViewModels[i].WeightNewRecode.SetActive(flg);
            this.ViewModels[i].RankingNewRecode.SetActive(false);
        }
        Finish();
    }
}
