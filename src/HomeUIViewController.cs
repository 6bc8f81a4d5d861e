/*
 * Runs the main home screen: it updates the trial and present badge counts on every view model and
 * shows one banner page, chosen by the shared banner manager index. Adding a model resets that
 * index to 0. ViewUpdate passes Finish straight to the base and ends with SetPage, so the whole
 * refresh runs synchronously.
 */
using UnityEngine;
using System.Collections.Generic;

public class HomeUIViewController : HomeViewControllerBase {
    List<HomeUIViewModel> ViewModels;
    List<HomePageInfoModel> PageList;

    public HomeUIViewController(PlayerInfoManager.UIStatusParameter type, MonoBehaviour CoroutineObj)
            : base(type, CoroutineObj)
    {
        ViewModels = new List<HomeUIViewModel>();
        // PageList gains one entry per added model, but SetPage reads only the first.
        PageList = new List<HomePageInfoModel>();
    }

    public override void AddModel(HomeInnerUIStatusValueModel m)
    {
        base.AddModel(m);
        HomeUIViewModel VM = m.ValueObject.GetComponent<HomeUIViewModel>();
        ViewModels.Add(VM);
        PageList.Add(VM.BannerPages);
        AbstractManager<HomeBannerManager>.GetInstance().Index = 0;
    }

    public override void ViewUpdate(bool GraphicReflesh, Handler Finish)
    {
        base.ViewUpdate(GraphicReflesh, Finish);

        //トライアルカウント取得
        int trialCount = AbstractManager<TrialManager>.GetInstance().GetTrialEventCount();
        //未受領カウント取得
		int noReceiveCount = AbstractManager<MailManager>.GetInstance().MailNoReceiveCount();

        for (int i = 0; i < ViewModels.Count; i++)
        {
            ViewModels[i].NewsIconRoot.SetActive(false); //UI新着中止

            // Badges appear only for positive counts and read "+n": 3 pending trials gives "+3" in
            // every text slot.
            if (trialCount > 0)
            {
                ViewModels[i].TrialIconRoot.SetActive(true);
                for (int j = 0; j < ViewModels[i].TrialIconText.Length; j++)
                {
                    ViewModels[i].TrialIconText[j].text = "+" + trialCount.ToString();
                }
            }
            else
            {
                ViewModels[i].TrialIconRoot.SetActive(false);
            }
            
            // Same rule for the mail count: a zero or negative count hides the present badge.
            if (noReceiveCount > 0)
            {
                ViewModels[i].PresentIconRoot.SetActive(true);
                for (int j = 0; j < ViewModels[i].PresentIconText.Length; j++)
                {
                    ViewModels[i].PresentIconText[j].text = "+" + noReceiveCount.ToString();
                }
            }
            else
            {
                ViewModels[i].PresentIconRoot.SetActive(false);
            }
        }

        //バナーページ処理
        SetPage();
    }

    public override void Update()
    {
    }

    public void SetPage()
    {
        int index = AbstractManager<HomeBannerManager>.GetInstance().Index;
        int page = AbstractManager<HomeBannerManager>.GetInstance().HomeBannerListCount;

        // Requires at least one added model; the banner pages of later models are never touched.
        HomePageInfoModel Pages = PageList[0];

        //不要なバナー非表示
        for (int i = Pages.PageObject.Length - 1; i >= page; i--)
        {
            // Page objects from the banner count upward have their parent hidden, so unused slots
            // disappear together with their container.
            Pages.PageObject[i].transform.parent.gameObject.SetActive(false);
        }
        //矢印の表示非表示を制御
        Pages.Arrow.SetActive(page > 1);


        //添字のオーバーフロー制御
        if (index >= page)
        {
            // The index wraps and the corrected value is written back to the manager. With 3
            // banners, 3 becomes 0 and -1 becomes 2. With 0 banners the index resets to 0 and no
            // page is shown.
            index = 0;
            AbstractManager<HomeBannerManager>.GetInstance().Index = 0;
        }
        else if (index < 0)
        {
            index = page - 1;
            AbstractManager<HomeBannerManager>.GetInstance().Index = page - 1;
        }


        //表示バナー制御
        for (int i = 0; i < page; i++)
        {
            //添字と配列添字が同じオブジェクトだけオンにする
            Pages.PageObject[i].SetActive(i == index);
        }
    }
}
