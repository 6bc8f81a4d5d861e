/*
 * Sets icon visibility on each registered option menu view. The friend icon shows when
 * FriendFiledCount is above zero, the Google icon is always on and the iOS icon always off. Three
 * more icons follow WebviewManager's enabled flag for their function.
 */
using System.Collections.Generic;
using UnityEngine;

public class HomeOption01ViewController : HomeViewControllerBase
{
	List<Option01ViewModel> ViewModels;//モデルデータ

	//初期化
	public HomeOption01ViewController(PlayerInfoManager.UIStatusParameter type, MonoBehaviour CoroutineObj) : base(type, CoroutineObj)
	{
		ViewModels = new List<Option01ViewModel>();
	}

	//モデルの追加
	public override void AddModel(HomeInnerUIStatusValueModel m)
	{
		base.AddModel(m);

		Option01ViewModel Model = m.ValueObject.GetComponent<Option01ViewModel>();
		ViewModels.Add(Model);
	}

	//表示更新
	public override void ViewUpdate(bool GraphicReflesh, Handler Finish)
	{
        // Finish goes straight to the base; this method does not call it.
        base.ViewUpdate(GraphicReflesh, Finish);

        int count = AbstractManager<FriendHelperManager>.GetInstance().FriendFiledCount();
		for (int i = 0; i < ViewModels.Count; ++i)
		{
			ViewModels[i].FriendIcon.SetActive(count > 0);

			ViewModels[i].GoogleIcon.SetActive(true);
			ViewModels[i].IOSIcon.SetActive(false);

			bool Enabled = AbstractManager<WebviewManager>.GetInstance().GetEnabled(WebviewManager.Functions.Review);
			ViewModels[i].ReviewIcon.SetActive(Enabled);

			bool Enabled_01 = AbstractManager<WebviewManager>.GetInstance().GetEnabled(WebviewManager.Functions.MangaOne);
			ViewModels[i].MangaOneIcon.SetActive(Enabled_01);

			bool Enabled_02 = AbstractManager<WebviewManager>.GetInstance().GetEnabled(WebviewManager.Functions.E_Mark);
			ViewModels[i].DALTALORIcon.SetActive(Enabled_02);
        }
	}
}
