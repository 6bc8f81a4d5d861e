/// <summary>
/// Fills the ranking result screen for every registered view model. It writes the quest name as
/// area and stage on two lines, the current ranking points, the best points and the rank from the
/// ranking info, chooses the daily or event title, and shows the new-record marker when the current
/// points set a record. It then calls Finish right away, since nothing here loads asynchronously.
/// </summary>
public class HomeQuestClear03ViewController : HomeViewControllerBase {
    
    private System.Collections.Generic.List<HomeQuestClear03ViewModel> ViewModels;
    
    public HomeQuestClear03ViewController(PlayerInfoManager.UIStatusParameter type, UnityEngine.MonoBehaviour CoroutineObj) : 
            base(type, CoroutineObj) {
        this.ViewModels = new System.Collections.Generic.List<HomeQuestClear03ViewModel>();
    }
    
    public override void AddModel(HomeInnerUIStatusValueModel m) {
        base.AddModel(m);
        HomeQuestClear03ViewModel model = m.ValueObject.GetComponent<HomeQuestClear03ViewModel>();
        this.ViewModels.Add(model);
    }
    
    public override void ViewUpdate(bool GraphicReflesh, Handler Finish) {
        base.ViewUpdate(GraphicReflesh, null);
        QuestInfo quest = AbstractManager<QuestManager>.GetInstance().GetQuestInfo();
        for (int i = 0; (i < this.ViewModels.Count); i++) {
            for (int ii = 0; (ii < this.ViewModels[i].QuestName.Length); ii++) {
                this.ViewModels[i].QuestName[ii].text = (quest.Area_Info.AreaName + ("\n" + quest.Stage_Info.Master.Name));
            }
            CMergeUserRanking range = AbstractManager<QuestManager>.GetInstance().GetRankingInfo();
            bool flg = AbstractManager<QuestManager>.GetInstance().GetRankingPointNewRecode();
            float max = 0;
            float now = AbstractManager<QuestManager>.GetInstance().GetRankingPoint();
            int rank = 0;
            // With no ranking info, best points and rank both show 0.
            if ((range != null)) {
                max = range.AcquirePoint;
                rank = range.OrderNo;
            }
            string form = string.Empty;
            // Daily ranking values are divided by 100 and shown with two decimals. For example,
            // 12345 becomes "123.45". Other quest types use the default float format.
            if ((quest.QuestType == QuestManager.QuestType.DailyRanking)) {
                max = (max / 100);
                now = (now / 100);
                form = "F2";
            }
            for (int ii = 0; (ii < this.ViewModels[i].Weight.Length); ii++) {
                this.ViewModels[i].Weight[ii].text = now.ToString(form);
            }
            for (int ii = 0; (ii < this.ViewModels[i].MaxWeight.Length); ii++) {
                this.ViewModels[i].MaxWeight[ii].text = max.ToString(form);
            }
            for (int ii = 0; (ii < this.ViewModels[i].Ranking.Length); ii++) {
                this.ViewModels[i].Ranking[ii].text = rank.ToString();
            }
            if ((quest.QuestType == QuestManager.QuestType.DailyRanking)) {
                this.ViewModels[i].DailyTitleRoot.SetActive(true);
                this.ViewModels[i].EventTitleRoot.SetActive(false);
            }
            else {
                this.ViewModels[i].DailyTitleRoot.SetActive(false);
                this.ViewModels[i].EventTitleRoot.SetActive(true);
            }
            // Only the current-points marker follows the new-record flag; the best-points and rank
            // markers are always hidden.
            this.ViewModels[i].MaxWeightNewRecode.SetActive(false);
            this.ViewModels[i].WeightNewRecode.SetActive(flg);
            this.ViewModels[i].RankingNewRecode.SetActive(false);
        }
        Finish();
    }
}
