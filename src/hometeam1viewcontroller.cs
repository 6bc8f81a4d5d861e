/*
 * Shows which team is selected by lighting its page indicator and writing "チーム" followed by the
 * one-based team number into every title label. AddModel stores each view model together with its
 * page info. ViewUpdate reads the selected team number, calls SetPage, and then writes the title.
 */
using UnityEngine;
using System.Collections.Generic;

public class HomeTeam1ViewController : HomeViewControllerBase {

	List<HomeTeam1ViewModel> ViewModels;
	List <HomePageInfoModel> PageList;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="type">型</param>
	/// <param name="CoroutineObj">呼び出すクラスのMonobehaviour</param>
	public HomeTeam1ViewController(PlayerInfoManager.UIStatusParameter type, MonoBehaviour CoroutineObj)
		:base(type,CoroutineObj){
		ViewModels=new List<HomeTeam1ViewModel>();
		PageList=new List<HomePageInfoModel>();
	}

	/// <summary>
	/// モデルの追加
	/// </summary>
	/// <param name="m">M.</param>
	public override void AddModel(HomeInnerUIStatusValueModel m){
		base.AddModel(m);
		HomeTeam1ViewModel model=m.ValueObject.GetComponent<HomeTeam1ViewModel>();
		ViewModels.Add(model);
		PageList.Add(model.PageInfo);
	}

	/// <summary>
	/// 削除
	/// </summary>
	public override void Destroy(){
		base.Destroy();
	}

	/// <summary>
	/// 表示の更新
	/// </summary>
	/// <param name="GraphicReflesh">If set to <c>true</c> graphic reflesh.</param>
	public override void ViewUpdate(bool GraphicReflesh,Handler Finish){
		base.ViewUpdate(GraphicReflesh,Finish);

		int Number=AbstractManager<PlayerInfoManager>.GetInstance().GetNowSelectTeamNumber;
		SetPage(Number);
		// The team number is zero-based, so Number 0 becomes "チーム1".
		string TeamName="チーム"+(Number+1).ToString();
		for(int i=0;i<ViewModels.Count;i++){
			for(int j=0;j<ViewModels[i].TitleName.Length;j++){
				ViewModels[i].TitleName[j].text=TeamName;
			}
		}
	}

	/// <summary>
	/// Returns false only when PageList is null, and true otherwise. A page index that is out of
	/// range leaves every page object inactive.
	/// </summary>
	public bool SetPage(int page){

		if(PageList==null){
			return false;
		}

		for(int i=0;i<PageList.Count;i++){
			for(int j=0;j<PageList[i].PageObject.Length;j++){
				// For example, page 2 activates only PageObject[2] in every registered view and
				// deactivates the rest.
				if(j==page){
					PageList[i].PageObject[j].SetActive(true);
				}else{
					PageList[i].PageObject[j].SetActive(false);
				}
			}
		}
		return true;
	}
}
