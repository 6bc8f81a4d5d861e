/*
 * Builds and refreshes the list of information entries. Each anchor holds both a normal panel and
 * a banner panel, and only one of them is shown per entry. CreateVariableObject starts
 * GraphicRefleshCoroutine, which stores the info and banner-flag arrays. On the first refresh it
 * creates anchors from the banner flags, loads both panels per anchor through InitCreateCoroutine,
 * and adds buttons. ActiveUpdate runs the base pass, then CreateObjectThumbnail switches panels
 * and handles banner sprites, and ObjectViewRefresh fills in titles, dates and kind markers. Both
 * arrays are indexed by list position.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// インフォメーション一覧コントローラー
/// </summary>
public class HomeVariableNewsController :HomeVariableControllerBase
{
    /// <summary>
    /// Kept so ActiveUpdate can reach the current entries. Both stay null until the first
    /// CreateVariableObject call.
    /// </summary>
    private NewsModelInfo[] infos = null;
    private bool[] isBanners = null;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="m"> 実態ガラス瓶データ</param>
    /// <param name="CoroutineObj"> コルーチン用のオブジェクト</param>
    /// <returns></returns> 
    public HomeVariableNewsController(HomeVariableModel m, MonoBehaviour CoroutineObj)          //コンストラクタ
        :base(m,CoroutineObj)
    {
        //カメラの初期化
        SetActiveCheckCamera(AbstractManager<WindowManager>.GetInstance().GetInnerCamera());
    }


    /// <summary>
    /// オブジェクトの初期生成
    /// </summary>
    /// <param name="Finish">処理完了通知コールバック</param>
    /// <returns></returns>
    public  void CreateVariableObject(NewsModelInfo[] infos, bool[] isBanners, bool refresh, Handler Finish)
    {
        // Returns immediately. Completion is reported only through Finish once the coroutine ends.
        CoroutineObject.StartCoroutine(GraphicRefleshCoroutine(infos, isBanners, refresh, Finish));
    }

    /// <summary>
    /// オブジェクトの初期生成
    /// </summary>
    /// <param name="Finish">処理完了通知コールバック</param>
    /// <returns></returns>
    private IEnumerator GraphicRefleshCoroutine(NewsModelInfo[] infos, bool[] isBanners,  bool Refresh, Handler Finish)
    {
        this.infos = infos;
        this.isBanners = isBanners;

        if (Refresh == true)
        {
            // Here the view count comes from the banner flag array rather than from a plain count.
            SetViewCount(this.isBanners);
            // Anchors are built only once. Later refreshes reuse them whatever the new list
            // length.
            if (AnchorList == null)        //vaiableがNUll最初の生成時
            {
                AnchorCreate_Information(this.isBanners, 10);
                bool loop = true;
                // InitCreateCoroutine clears loop through its callback. Yielding each frame until
                // then ensures both panels exist on every anchor before buttons are added.
                CoroutineObject.StartCoroutine(InitCreateCoroutine(delegate() { loop = false; }));
                while (loop) yield return 0;

                AddButtons();

                // Only a fresh build triggers ActiveUpdate here, which gives the new panels their
                // first content pass.
                ActiveUpdate();
            }
            else         //初回ではない
            {
                AddButtons();
            }
        }
        else
        {
            // Unlike a refresh, this path only adds the buttons again for the newly stored
            // entries.
            AddButtons();
        }
        Finish();                                      //全てのオブジェクト生成終了時、通知を送る
    }


    /// <summary>
    /// オブジェクトの初期生成
    /// </summary>
    /// <param name="Finish">処理完了通知コールバック</param>
    /// <returns></returns>
    private IEnumerator InitCreateCoroutine(Handler Finish)
    {
        // After clearing, ViewObject[i] corresponds to AnchorList[i], which the later passes rely
        // on when indexing by AnchorID.
        ViewObject.Clear();//削除

        GameObject MonsterPanelObject = null;
        GameObject monsterPanelsObj = null;

        bool loop = false;
        bool loop2 = false;
        //インフォメーション窓の数分の板を作成
        for (int count = 0; count < AnchorList.Count; count++)
        {
            loop = true;
            AbstractManager<HomeFactory>.GetInstance().CreatePartsObjectModel(HomePartsPfefabsModel.PartsName.NewsPanelBaseParts, delegate(GameObject loadobj)
            {
                MonsterPanelObject = loadobj;
                loop = false;
            });

            loop2 = true;
            // The banner panel load overlaps with the normal panel load, and the loop below waits
            // for both callbacks.
            AbstractManager<HomeFactory>.GetInstance().CreatePartsObjectModel(HomePartsPfefabsModel.PartsName.NewsPanelBannerParts, delegate(GameObject loadobj)
            {
                monsterPanelsObj = loadobj;
                loop2 = false;
            });

            while(loop || loop2)
            {
                yield return 0;
            }

            HomeNewsModel panelb = null;
            HomeNewsModel panels = null;
            if (MonsterPanelObject != null)
            {
                panelb = MonsterPanelObject.GetComponent<HomeNewsModel>();
                // Both panels are parented straight to the anchor, not to a container, with
                // position and scale reset.
                MonsterPanelObject.transform.parent = AnchorList[count].transform;
                MonsterPanelObject.transform.localPosition = Vector3.zero;
                MonsterPanelObject.transform.localScale = Vector3.one;
                
            }


            if (monsterPanelsObj != null)
            {
                panels = monsterPanelsObj.GetComponent<HomeNewsModel>();
                monsterPanelsObj.transform.parent = AnchorList[count].transform;
                monsterPanelsObj.transform.localPosition = Vector3.zero;
                monsterPanelsObj.transform.localScale = Vector3.one;

            }

            //カメラを分割したのでUIカメラをセットしなおす
            ViewObject.Add(new VariableObjectStatus());
            ViewObject[ViewObject.Count - 1].NewsNormalPanelInfo = panelb;
            ViewObject[ViewObject.Count - 1].NewsBannerPanelsInfo = panels;
            // The banner sprite is stored on the status so banner loads and anchor moves can
            // target it directly. It starts disabled.
            ViewObject[ViewObject.Count - 1].BannerSprite = panels.BannerSprite;
            panels.BannerSprite.enabled = false;
            // Both buttons are tied to the inner camera, and both panels start hidden.
            // CreateObjectThumbnail later shows one of them per visible entry.
            panelb.Button.viewCamera = AbstractManager<WindowManager>.GetInstance().GetInnerCamera();
            panelb.gameObject.SetActive(false);
            panels.Button.viewCamera = AbstractManager<WindowManager>.GetInstance().GetInnerCamera();
            panels.gameObject.SetActive(false);

            // Index 0 is the normal panel's transition and index 1 is the banner's. Both go to
            // MainToInformation with the ViewInformation command. Their arguments are set later to
            // the entry's news index.
            HomeInnerTransitionModel tmpmodel = new HomeInnerTransitionModel();
            tmpmodel.Button = panelb.Button;
            tmpmodel.DownStateID = HomeStateMachine.HomeStateIDList.MainToInformation;
            tmpmodel.DownType = HomeFactory.HomeScreenType.ExtraView;
            tmpmodel.DownButtonSpecialCommandID = HomeButtonSpecialRunner.CommandList.ViewInformation;
            tmpmodel.DownSoundID = (int)SoundController.SEID.SE_UI_TAP;
            tmpmodel.DownButtonSpecialArguments = null;
            ViewObject[ViewObject.Count - 1].TransModel.Add(tmpmodel);
            tmpmodel = new HomeInnerTransitionModel();
            tmpmodel.Button = panels.Button;
            tmpmodel.DownStateID = HomeStateMachine.HomeStateIDList.MainToInformation;
            tmpmodel.DownType = HomeFactory.HomeScreenType.ExtraView;
            tmpmodel.DownButtonSpecialCommandID = HomeButtonSpecialRunner.CommandList.ViewInformation;
            tmpmodel.DownSoundID = (int)SoundController.SEID.SE_UI_TAP;
            tmpmodel.DownButtonSpecialArguments = null;
            ViewObject[ViewObject.Count - 1].TransModel.Add(tmpmodel);

        }

        Finish();                   //呼び出し元に通知
    }
    //----------------------------------------------------------------
    /// <summary>
    /// オブジェクトのインフォメーションの内容の更新
    /// </summary>
    /// <returns></returns>
    private void CreateObjectThumbnail(NewsModelInfo[] infos, bool[] isBanners)
    {
        // Skips everything while AnchorPositionList is null, for example before the first build.
        if (AnchorPositionList != null)
        {
            for (int count = 0; count < AnchorPositionList.Count; count++)                                   //アンカー数分ループ
            {
                if (AnchorPositionList[count].GetActive == true)                                     //アンカーが見える？
                {

                    //アンカーポジション情報を基に変更するオブジェクトを選定する
                    int Anchor = AnchorPositionList[count].AnchorID;             //アンカーポジションを示すIDで設定
                    VariableObjectStatus _viewObject = ViewObject[Anchor];

                    // A non-banner entry shows the normal panel, and a banner entry shows the
                    // banner panel. In both cases the panel's new marker follows latestNews.
                    if (!isBanners[count])
                    {
                        ViewObject[Anchor].NewsNormalPanelInfo.gameObject.SetActive(true);
                        ViewObject[Anchor].NewsBannerPanelsInfo.gameObject.SetActive(false);

                        ViewObject[Anchor].NewsNormalPanelInfo.NewSpriteObj.SetActive(infos[count].latestNews);


                    }
                    else
                    {
                        ViewObject[Anchor].NewsNormalPanelInfo.gameObject.SetActive(false);
                        ViewObject[Anchor].NewsBannerPanelsInfo.gameObject.SetActive(true);


                        ViewObject[Anchor].NewsBannerPanelsInfo.NewSpriteObj.SetActive(infos[count].latestNews);


                        // Banner sprites are handled only when no load is running. An unset
                        // position starts a load by banner name, a moved anchor takes over the
                        // sprite, and otherwise the sprite is refreshed in place.
                        if (AnchorPositionList[count].ThumbnailLoadCoroutine == null)                 //見えない状態
                        {
                            if (AnchorPositionList[count].SetObject == false)                       //情報あり
                            {
                                AnchorPositionList[count].SetCoroutineData(CoroutineObject.StartCoroutine(BannerLoadCoroutine(BannerFactory.BannerType.Information,AnchorPositionList[count], _viewObject, infos[count].BannerName)));           //情報があれば読み込みを行う
                            }
                            else if (AnchorPositionList[count].ChengeAnchorFlg == true)                                 //アンカー移動
                            {
                                AnchorPositionList[count].AnchorChenge(_viewObject.BannerSprite);
                            }
                            else
                            {
                                AnchorPositionList[count].UpdateSprite(_viewObject.BannerSprite);
                            }
                        }
                    }



                    // Both transition models get the same news index, so whichever panel is
                    // visible opens the same entry.
                    HomeInnerTransitionModel tmpmodel = _viewObject.TransModel[0];
                    tmpmodel.DownButtonSpecialArguments = new int[1] { infos[count].Index };                       //詳細表示するお知らせのインデックスを設定
                    HomeInnerTransitionModel tmpmodel2 = _viewObject.TransModel[1];
                    tmpmodel2.DownButtonSpecialArguments = new int[1] { infos[count].Index };                       //詳細表示するお知らせのインデックスを設定
                }


            }
        }



    }

    /// <summary>
    /// オブジェクトのインフォメーションの内容の更新更新
    /// </summary>
    /// <returns></returns>
    private void ObjectViewRefresh(NewsModelInfo[] infos, bool[] isBanners)
    {
        if (AnchorPositionList != null)
        {
            for (int count = 0; count < AnchorPositionList.Count; count++)                                         //アンカー数分ループ
            {
                if (AnchorPositionList[count].GetActive == true)
                {
                    int Anchor = AnchorPositionList[count].AnchorID;             //アンカーポジションを示すIDで設定
                    if (Anchor != -1)                                                                           //アンカー情報が不正ではないか？
                    {
                        HomeNewsModel model = null;
                        NewsModelInfo info = infos[count];

                        // The text is written to whichever panel CreateObjectThumbnail made
                        // visible for this entry.
                        if (!isBanners[count])
                            model = ViewObject[Anchor].NewsNormalPanelInfo;
                        else
                            model = ViewObject[Anchor].NewsBannerPanelsInfo;

                        // InfoType is treated as 1-based against PanelKind, so only
                        // PanelKind[InfoType-1] is shown. InfoType 2 shows PanelKind[1] and hides
                        // the rest, while a value outside the range hides them all.
                        for (int count2 = 0; count2 < model.PanelKind.Length;count2++)
                        {
                            if((int)info.InfoType-1 == count2)
                            {
                                model.PanelKind[count2].SetActive(true);
                            }
                            else
                            {
                                model.PanelKind[count2].SetActive(false);
                            }
                        }

                        //見た目の更新
                        //ニューステキスト表示
                        for (int count2 = 0; count2 < model.NewsText.Length; count2++)
                        {
                            // Every text object in the array receives the same title.
                            model.NewsText[count2].text = info.NewsTitle;
                        }
                        //アップデート日表示

                        for (int count2 = 0; count2 < model.UpdatedDateText.Length; count2++)
                        {
                            model.UpdatedDateText[count2].text = info.UpdateDate;
                        }



                    }

                }
            }
        }


    }//----------------------------------------------------------------


    /// <summary>
    /// オブジェクトのアクティブ判定を更新する処理
    /// </summary>
    /// <returns></returns>
    public override void ActiveUpdate(float minX=0, float maxX=1, float minY=0, float maxY=1)                //描画物アクティブ画定
    {
        // The base pass runs first, and the content passes then work on the stored arrays through
        // the resulting anchor positions.
        base.ActiveUpdate(minX,maxX,minY,maxY);

        CreateObjectThumbnail(infos, isBanners);
        ObjectViewRefresh(infos, isBanners);
    }
}
