/*
 * Fills the gacha top screen in every registered view. It enables or closes the special gacha
 * depending on whether one exists, shows its closing time, and queues banner loads for the special
 * and story sprites. The queued banners are then loaded one at a time by a coroutine, and Finish
 * runs after the last one.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class HomeGatya01ViewController : HomeViewControllerBase
{
    private const int CountLimit = 100;
    List<HomeGatya01ViewModel> ViewModels;
    List<LoadBannerModel> LoadBannerList;

    public HomeGatya01ViewController(PlayerInfoManager.UIStatusParameter type, MonoBehaviour coroutineObj)
        : base(type, coroutineObj)
    {
        ViewModels = new List<HomeGatya01ViewModel>();
        LoadBannerList = new List<LoadBannerModel>();
        // The gacha page index is reset to 0 each time the controller is created.
        AbstractManager<GatyaManager>.GetInstance().SetPageIndex(0);
    }

    public override void AddModel(HomeInnerUIStatusValueModel m)
    {
        base.AddModel(m);
        var model = m.ValueObject.GetComponent<HomeGatya01ViewModel>();
        ViewModels.Add(model);
    }

    public override void ViewUpdate(bool GraphicReflesh, Handler Finish)
    {
        base.ViewUpdate(GraphicReflesh, null);
        for (int n = 0; n < ViewModels.Count; n++)
        {
            GachaMasters specialGacha = AbstractManager<GatyaManager>.GetInstance().GetSpecialGachaMaster();

            // With no special gacha, the button is disabled, the period plate and banner anchor
            // are hidden, and the closed object is shown.
            bool activeFlag = (specialGacha != null);
            ViewModels[n].SpecialGacha.GetComponent<tk2dButton>().enabled = activeFlag;
            ViewModels[n].SpecialEventPeriod.PeriodPlate.SetActive(activeFlag);
            ViewModels[n].SpecialBannerAnchor.SetActive(activeFlag);

            if (activeFlag)
            {
                string bannerName = AbstractManager<GatyaManager>.GetInstance().GetBannerNameByMasters(GatyaManager.GatyaType.Special);
                LoadBannerList.Add(new LoadBannerModel(bannerName, ViewModels[n].SpecialGachaSprite));

                // The close time is formatted with ja-JP culture, so the weekday name comes out in
                // Japanese.
                ViewModels[n].SpecialEventPeriod.PeriodDateText.text = specialGacha.CloseDatetime.ToString("yyyy年M月d日(ddd) H:mm", new CultureInfo("ja-JP"));

            }
            ViewModels[n].SpecialClosedObject.SetActive(!activeFlag);

            // Every story sprite gets the same story banner name.
            for (int i = 0; i < ViewModels[n].StoryGachaSprite.Length; i++)
            {
                string bannerName = AbstractManager<GatyaManager>.GetInstance().GetBannerNameByMasters(GatyaManager.GatyaType.Story);
                LoadBannerList.Add(new LoadBannerModel(bannerName, ViewModels[n].StoryGachaSprite[i]));
            }
        }

        // The list is copied to an array before the coroutine starts.
        CoroutineObject.StartCoroutine(LoadBannerCoroutine(LoadBannerList.ToArray(), Finish));
    }

    /// <summary>
    /// Each banner must report back before the next one loads. An empty array calls Finish at once.
    /// </summary>
    IEnumerator LoadBannerCoroutine(LoadBannerModel[] Banners, Handler Finish)
    {
        bool wait = false;
        for (int i = 0; i < Banners.Length; i++)
        {
            wait = true;
            AbstractManager<BannerFactory>.GetInstance().CreateBanner(BannerFactory.BannerType.Button, Banners[i].Name, Banners[i].Sprite, () => { wait = false; });
            while (wait)
            {
                yield return 0;
            }
        }
        Finish();
    }

    /// <summary>
    /// Pairs a banner name with the sprite that will display it.
    /// </summary>
    class LoadBannerModel
    {
        public string Name;
        public tk2dBaseSprite Sprite;
        public LoadBannerModel(string name, tk2dBaseSprite sprite)
        {
            Name = name;
            Sprite = sprite;
        }
    }
}
