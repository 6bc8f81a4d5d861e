/*
 * Builds and refreshes a scrolling grid of character cells for a unit box list, with a thumbnail,
 * a sale-parts panel and a tappable button in each cell. SetCreateObjects starts
 * GraphicRefleshCoroutine on the coroutine host. That coroutine stores the status list and the
 * parallel BoxID, PartsType and SaleNum arrays. On a refresh it builds anchors and one view object
 * per anchor through InitCreateCoroutine, then adds buttons. The CreateObjectThumbnail and
 * ObjectViewRefresh overrides map each visible position to a reused view object through its
 * AnchorID, then set the thumbnail, the tap arguments and the icon flags. All four arrays are read
 * by position index, so each must be at least as long as AnchorPositionList.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
///  進化キャラを所持しているかコントローラークラス
/// </summary>
public class HomeVariableJoinBoxController :HomeVariableUnitSubIconsControllerBase
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="m"> 実態ガラス瓶データ</param>
    /// <param name="CoroutineObj"> コルーチン用のオブジェクト</param>
    /// <returns></returns> 
    public HomeVariableJoinBoxController(HomeVariableModel m, MonoBehaviour CoroutineObj)          //コンストラクタ
        :base(m,CoroutineObj)
    {
    }

    /// <summary>
    /// モンスターリストオブジェクト生成関数
    /// </summary>
    /// <param name="StatusInfoList"> 各キャラの情報</param>
    /// <param name="GraphicReflesh"> 更新フラグ</param>
    /// <param name="Finish">処理完了通知コールバック</param>
    /// <returns></returns> 
    public override void SetCreateObjects(MonsterStatusInfo[] StatusInfoList, int[] BoxID,int[] PartsType, int[] SaleNum, bool GraphicReflesh, Handler Finish)
    {
        // The work runs as a coroutine because cell creation waits on asynchronous factory
        // callbacks. This method returns at once, and completion is reported only through Finish.
        CoroutineObject.StartCoroutine(GraphicRefleshCoroutine(StatusInfoList, BoxID, PartsType, SaleNum, GraphicReflesh, Finish));
    }

    /// <summary>
    /// モンスターリストオブジェクト生成のコルーチン関数
    /// </summary>
    /// <param name="StatusInfoList"> 各キャラの情報</param>
    /// <param name="GraphicReflesh"> 更新フラグ</param>
    /// <param name="Finish">処理完了通知コールバック</param>
    /// <returns></returns> 
    protected override IEnumerator GraphicRefleshCoroutine(MonsterStatusInfo[] StatusInfoList,int[] BoxID ,int[] PartsType,int[] SaleNum, bool GraphicReflesh, Handler Finish)
    {
        // These arrays are kept on the instance so the later thumbnail and refresh passes can read
        // them without arguments. Each is indexed by list position, so entry i of every array must
        // describe the same character.
        MonsterStatusList = StatusInfoList;             //モンスターリスト情報所得
        this.BoxID = BoxID;
        this.PartsType = PartsType;
        this.SaleNum = SaleNum;
        // The flag is handed to the base class before branching, so it is recorded even when it is
        // false.
        SetGraphicReflash(GraphicReflesh);
        if (GraphicReflesh == true)                     //更新処理の場合
        {
            // The view count follows the entry count on every refresh, whether or not objects are
            // rebuilt.
            SetViewCount(StatusInfoList.Length);

            // Objects are rebuilt on first use and whenever the list outgrows the existing
            // anchors. With 30 anchors, 45 entries triggers a rebuild, while 20 entries takes the
            // else branch and reuses the anchors.
            if (AnchorList == null || AnchorList.Count< StatusInfoList.Length)        //vaiableがNUll最初の生成時
            {
                // Anchors are sized to exactly the current entry count, following the model's
                // reversed-placement flag.
                AnchorCreate(StatusInfoList.Length, model.PlacementRevers, 40);
                bool loop = true;
                // InitCreateCoroutine clears loop through its Finish callback. Yielding once per
                // frame until then ensures no buttons are added before every view object exists.
                CoroutineObject.StartCoroutine(InitCreateCoroutine(delegate() { loop = false; }));
                while (loop) yield return 0;

                // EvolutionEnableList is refilled with one false per entry so its length matches
                // the new list. This happens only on the rebuild path.
                EvolutionEnableList.Clear();
                for(int count =0; count< StatusInfoList.Length; count++ )
                {
                    EvolutionEnableList.Add(false);
                }



                // ActiveUpdate runs only after a rebuild, giving the new objects their first
                // visibility, thumbnail and icon pass. The else branch only adds the buttons
                // again.
                AddButtons();
                ActiveUpdate();
            }
            else         //初回ではない
            {
                AddButtons();
            }
           
        }
        // Finish is called on every path, including when GraphicReflesh is false and only the
        // stored arrays changed.
        Finish();                                      //全てのオブジェクト生成終了時、通知を送る
    }

    /// <summary>
    /// オブジェクトの初期生成
    /// </summary>
    /// <param name="Finish">処理完了通知コールバック</param>
    /// <returns></returns>
    protected override IEnumerator InitCreateCoroutine(Handler Finish)
    {
        // After clearing, ViewObject entries are appended in anchor order, so ViewObject[i]
        // belongs to AnchorList[i]. The thumbnail and refresh passes rely on this when they index
        // by AnchorID.
        ViewObject.Clear();                               //削除
        GameObject MonsterFrameObject = null;
        GameObject MonsterPanelObject = null;
        GameObject ViewObj = null;
        bool loop = false;
        bool loop2 = false;
        HomeUnitBoxPartsModel MonsterFrameModel = null;
        PlayerUnitAttackFrameModel MonsterModel = null;
        // キャラオブジェクトを生成する
        for (int count = 0; count < AnchorList.Count; count++)
        {
            loop = true;
            // The frame load has both a success and a failure callback. Both clear loop, so a
            // failed load still ends the wait below.
            AbstractManager<MonsterFactory>.GetInstance().CreatePlayerFrame(true, delegate(GameObject monsterframe)
            {
                MonsterFrameObject = monsterframe;
                loop = false;

            }, delegate()
            {
                loop = false;
            });

            loop2 = true;
            // The sale-parts panel load is started without waiting for the frame load, so the two
            // loads overlap.
            AbstractManager<HomeFactory>.GetInstance().CreatePartsObjectModel(HomePartsPfefabsModel.PartsName.UnitSaleParts, delegate(GameObject loadobj)
            {
                MonsterPanelObject = loadobj;
                loop2 = false;
            });

            // The coroutine resumes once per frame until both loads have reported back.
            while (loop || loop2)
            {
                yield return 0;
            }
            // A bare container for the cell holds the thumbnail, the panel and the frame, and
            // later becomes the cell's single tap target.
            ViewObj = new GameObject();                                           //オブジェクトの生成
            ViewObj.transform.localPosition = Vector3.zero;                     //位置の初期化

            // This sprite starts empty. CreateObjectThumbnail reaches it through ThumbObject to
            // set the character art or a dummy.
            GameObject ThumbObject = new GameObject();
            ThumbObject.AddComponent<tk2dSprite>();
            ThumbObject.transform.parent = ViewObj.transform;

            if (MonsterPanelObject != null)
            {
                // The panel is moved to the anchor's layer so it draws with the rest of the cell.
                // Its local position and scale are reset after reparenting.
                MonsterPanelObject.ChangeLayer(AnchorList[count].layer);
                MonsterPanelObject.transform.parent = ViewObj.transform;
                MonsterPanelObject.transform.localPosition = new Vector3(0, 0, 0);
                MonsterPanelObject.transform.localScale = Vector3.one;
                MonsterFrameModel = MonsterPanelObject.GetComponent<HomeUnitBoxPartsModel>();

            }
            if (MonsterFrameObject != null)
            {
                MonsterFrameObject.ChangeLayer(AnchorList[count].layer);
                MonsterFrameObject.transform.parent = ViewObj.transform;
                MonsterFrameObject.transform.localPosition = new Vector3(0, 0, 0);
                MonsterFrameObject.transform.localScale = Vector3.one;
                MonsterModel = MonsterFrameObject.GetComponent<PlayerUnitAttackFrameModel>();

                // The frame's own button and collider are turned off so taps reach only the
                // container's button added below.
                MonsterFrameObject.GetComponent<tk2dButton>().enabled = false;
                MonsterFrameObject.GetComponent<BoxCollider>().enabled = false;

            }
            // Position and scale are reset after parenting. The earlier reset at creation applied
            // before the object had a parent.
            ViewObj.transform.parent = AnchorList[count].transform;                //アンカーの情報を親に設定
            ViewObj.transform.localScale = Vector3.one;                         //大きさの初期化
            ViewObj.transform.localPosition = Vector3.zero;                     //位置の初期化

            //層の設定
            ViewObj.ChangeLayer(AnchorList[count].layer);

            // One status entry is added per anchor, linking the container, the panel model, the
            // frame model and the thumbnail object.
            ViewObject.Add(new VariableObjectStatus());
            ViewObject[ViewObject.Count - 1].VariableObject = ViewObj;
            ViewObject[ViewObject.Count - 1].UnitBoxParts = MonsterFrameModel;
            ViewObject[ViewObject.Count - 1].MonsterFrameModel = MonsterModel;
            ViewObject[ViewObject.Count - 1].ThumbObject = ThumbObject;

            // The button starts disabled. CreateObjectThumbnail enables it only for positions
            // whose graphic ID is not -1.
            tk2dButton button = ViewObj.AddComponent<tk2dButton>();
            ViewObj.AddComponent<BoxCollider>();
            button.enabled = false;


            // A tap runs OpenPanel and a hold runs UnitEffectPlayLoop. Both keep state Noon with
            // screen type none. Their arguments stay null until CreateObjectThumbnail fills in the
            // box ID.
            HomeInnerTransitionModel tmpmodel = new HomeInnerTransitionModel();


            tmpmodel.Button = button;
            tmpmodel.DownStateID = HomeStateMachine.HomeStateIDList.Noon;
            tmpmodel.DownType = HomeFactory.HomeScreenType.none;
            tmpmodel.DownButtonSpecialCommandID = HomeButtonSpecialRunner.CommandList.OpenPanel;
            tmpmodel.DownButtonSpecialArguments = null;
            tmpmodel.DownSoundID = (int)SoundController.SEID.SE_UI_TAP;
            tmpmodel.HoldStateID = HomeStateMachine.HomeStateIDList.Noon;
            tmpmodel.HoldType = HomeFactory.HomeScreenType.none;
            tmpmodel.HoldButtonSpecialCommandID = HomeButtonSpecialRunner.CommandList.UnitEffectPlayLoop;
            tmpmodel.HoldButtonSpecialArguments = null;
            tmpmodel.HoldSoundID = (int)SoundController.SEID.SE_UI_TAP;
            // This is the only transition model added, so it is always read back as TransModel[0].
            ViewObject[ViewObject.Count - 1].TransModel.Add(tmpmodel);
        }

        // Called once, after every anchor has its view object.
        Finish();                   //呼び出し元に通知
    }

    /// <summary>
    /// オブジェクトのモンスターサムネイルを生成する
    /// </summary>
    /// <returns></returns>
    protected override void CreateObjectThumbnail()
    {
        // count is the list position, used to index MonsterStatusList and BoxID. AnchorID picks
        // the reused view object. For example, position 12 showing in anchor 2 uses
        // MonsterStatusList[12] with ViewObject[2].
        for (int count = 0; count < AnchorPositionList.Count; count++)                                   //アンカー数分ループ
        {
            if (AnchorPositionList[count].GetActive == true)                                     //アンカーが見える？
            {
                //アンカーポジション情報を基に変更するオブジェクトを選定する
                int Anchor = AnchorPositionList[count].AnchorID;             //アンカーポジションを示すIDで設定
                int Graphic = MonsterStatusList[count].MonsterGraphicID;                           //　アクティブ化したアンカーポジショングラフィックをを所得
                VariableObjectStatus _viewObject = ViewObject[Anchor];

                // A graphic ID of -1 marks an empty entry. Its button is left as it was and no
                // thumbnail is loaded.
                if (Graphic != -1)
                {
                    // A load starts only when none is running and no object has been set yet. The
                    // stored coroutine handle keeps later passes from starting a second load.
                    if (AnchorPositionList[count].ThumbnailLoadCoroutine == null && AnchorPositionList[count].SetObject == false)                 //見えない状態
                    {
                        AnchorPositionList[count].SetCoroutineData(CoroutineObject.StartCoroutine(ThumbnailLoadCoroutine(AnchorPositionList[count], Graphic)));           //情報があれば読み込みを行う
                    }
                    else if (AnchorPositionList[count].ThumbnailLoadCoroutine == null && AnchorPositionList[count].ChengeAnchorFlg == true)                //アンカー情報　変更
                    {
                        if (_viewObject.ThumbObject != null)
                        {
                            AnchorPositionList[count].AnchorChenge(_viewObject.ThumbObject.GetComponent<tk2dSprite>());
                            if (_viewObject.SetThumbID != count && _viewObject.SetThumbID != -1)
                            {
                                AnchorPositionList[_viewObject.SetThumbID].ChengeAnchorFinish();
                            }
                            _viewObject.SetThumbID = count;
                        }
                    }
                    else if (AnchorPositionList[count].ChengeAnchorFlg == true)                                    //親アンカーの移動前処理
                    {
                        //移動前はダミーに　
                        if (_viewObject.ThumbObject != null)
                        {
                            tk2dSprite sprite = _viewObject.ThumbObject.GetComponent<tk2dSprite>();
                            MonsterThumbnailGraphicModel tempthumnailmodel = AbstractManager<MonsterFactory>.GetInstance().GetDummyThumbnailModel();
                            sprite.SetSprite(tempthumnailmodel.Collection, tempthumnailmodel.ThumbnailGraphicName);

                        }
                    }
                    // This is enabled on every pass for any non-empty entry, whichever branch
                    // above was taken.
                    _viewObject.VariableObject.GetComponent<tk2dButton>().enabled = true;

                    HomeInnerTransitionModel tmpmodel = _viewObject.TransModel[0];
                    // Fresh argument arrays are set on each pass, so tap and hold act on the box
                    // ID of the position the cell currently shows.
                    tmpmodel.DownButtonSpecialArguments = new int[1] { BoxID[count] };                       //詳細表示するキャラのボックスインデックスを設定
                    tmpmodel.HoldButtonSpecialArguments = new int[1] { BoxID[count] };                                //リンクページに飛ばす系のモンスターボックスidを入れる

                   
                }
             
            }


        }



    }

    /// <summary>
    /// オブジェクトのリストビューを更新する
    /// </summary>
    /// <returns></returns>
    protected override void ObjectViewRefresh()
    {
        // The manager is fetched once. Its current sort attribute decides which value each cell
        // displays.
        BoxManager managerObject = AbstractManager<BoxManager>.GetInstance();                               //ボックスマネージャーを所得する
        for (int count = 0; count < AnchorPositionList.Count; count++)                                         //アンカー数分ループ
        {
            if (AnchorPositionList[count].GetActive == true)
            {
                int Anchor = AnchorPositionList[count].AnchorID;             //アンカーポジションを示すIDで設定
                // Positions whose anchor ID is -1 get no icon update.
                if (Anchor != -1)                                                                           //アンカー情報が不正ではないか？
                {
                    DisplayItems _items;
                    // The items are reset first because all flags below are combined with |= and
                    // would otherwise pile up.
                    ClearDisplayItems(out _items);


                    _items.AnchorID = Anchor;
                    _items.SaleNum = SaleNum[count];
                    _items.MonsterStatus = MonsterStatusList[count];
                    _items.MonsterListIndex = count;

                    // Positions at or beyond EnableJoinMaterialCount are flagged JoinEnable. With
                    // a count of 5, positions 0 to 4 are not flagged by this check, and positions
                    // 5 onward are.
                    if (count >= AbstractManager<MonsterJoinManager>.GetInstance().EnableJoinMaterialCount)          //育成素材が使えない場合
                    {
                        _items.DisplayFlag |= ViewDisplayFLag.JoinEnable;
                    }

                    // PartsType bits 2, 256 and 32 are tested in that order, and only the first
                    // match applies. Each match sets UnitBox and JoinEnable. The favourite branch
                    // is reached only when none of these bits is set.
                    if ((PartsType[count] & 2) == 2)
                    {
                        _items.DisplayFlag |= ViewDisplayFLag.UnitBox;                                    //マーク表示
                        _items.DisplayFlag |= ViewDisplayFLag.JoinEnable;
                    }
                    else if((PartsType[count] & 256) == 256) 
                    {
                        _items.DisplayFlag |= ViewDisplayFLag.UnitBox;                                    //マーク表示
                        _items.DisplayFlag |= ViewDisplayFLag.JoinEnable;
                    }
                    else if ((PartsType[count] & 32) == 32)
                    {
                        _items.DisplayFlag |= ViewDisplayFLag.UnitBox;                                    //マーク表示
                        _items.DisplayFlag |= ViewDisplayFLag.JoinEnable;
                    }
                    else if (MonsterStatusList[count].IsFavorite == true)                                                 //キャラがお気に入りか？
                    {
                        _items.DisplayFlag |= ViewDisplayFLag.Fevorite;                                    //マーク表示
                        _items.DisplayFlag |= ViewDisplayFLag.JoinEnable;
                    }

                    //進化アイコンを表示
                    if (MonsterStatusList[count].baseStatus.EvolutionUnitMasterID != 0 && (MonsterStatusList[count].CheckEvolution() == true))
                    {
                        _items.DisplayFlag |= ViewDisplayFLag.DirectEvolution;                                           //直接進化可能
                    }





                    // Any non-zero sale count turns on both the number and its base.
                    if (SaleNum[count] != 0)                                                              //所持数があるか？
                    {
                        _items.DisplayFlag |= ViewDisplayFLag.SaleNumber;      //所持数を出す
                        _items.DisplayFlag |= ViewDisplayFLag.SaleNumberBase;
                    }


                    // This check is separate from the chain above, so a favourite gets
                    // FevoriteVisible and JoinEnable even when a PartsType bit already matched.
                    if (MonsterStatusList[count].IsFavorite == true)                                                 //キャラがお気に入りか？
                    {
                        _items.DisplayFlag |= ViewDisplayFLag.FevoriteVisible;                                    //マーク表示
                        _items.DisplayFlag |= ViewDisplayFLag.JoinEnable;
                    }

                    // Exactly one sort branch applies. Favourite, get order, level and attribute
                    // sorts show the level string. The stat sorts show the stat through
                    // SetDisplayItemsString. GodCase, TotalPlus and GodPowerLevel set only a flag.
                    // Any other attribute adds nothing here.
                    if (managerObject.NowSortAttribute == UnitListComparer.UnitListSortAttribute.Favorite)          //お気に入り
                    {
                        _items.DisplayFlag |= ViewDisplayFLag.LvIconDraw;
                        _items.DisplayFlag |= ViewDisplayFLag.LvValueDraw;

                        SetMonsterLevelString(ref _items, MonsterStatusList[count]);
                    }
                    else if (managerObject.NowSortAttribute == UnitListComparer.UnitListSortAttribute.GodCase)
                    {
                        _items.DisplayFlag |= ViewDisplayFLag.Godcase;
                    }
                    else if (managerObject.NowSortAttribute == UnitListComparer.UnitListSortAttribute.GetOrder)          //入手順
                    {
                        _items.DisplayFlag |= ViewDisplayFLag.LvIconDraw;
                        _items.DisplayFlag |= ViewDisplayFLag.LvValueDraw;
                        SetMonsterLevelString(ref _items, MonsterStatusList[count]);
                    }
                    else if (managerObject.NowSortAttribute == UnitListComparer.UnitListSortAttribute.Level)          //レベル
                    {
                        _items.DisplayFlag |= ViewDisplayFLag.LvIconDraw;
                        _items.DisplayFlag |= ViewDisplayFLag.LvValueDraw;
                        SetMonsterLevelString(ref _items, MonsterStatusList[count]);
                    }
                    else if (managerObject.NowSortAttribute == UnitListComparer.UnitListSortAttribute.Attribute)          //属性
                    {
                        _items.DisplayFlag |= ViewDisplayFLag.LvIconDraw;
                        _items.DisplayFlag |= ViewDisplayFLag.LvValueDraw;
                        SetMonsterLevelString(ref _items, MonsterStatusList[count]);
                    }
                    else if (managerObject.NowSortAttribute == UnitListComparer.UnitListSortAttribute.Type)          //種族
                    {
                        _items.DisplayFlag |= ViewDisplayFLag.Type;

                        // Tribe1 is used as a 1-based index, so a Tribe1 of 3 reads
                        // TribeIconNames[2].
                        _items.IconName = AbstractManager<MonsterDefineManager>.GetInstance().TribeIconNames[MonsterStatusList[count].baseStatus.Tribe1 - 1];

                    }
                    else if (managerObject.NowSortAttribute == UnitListComparer.UnitListSortAttribute.Style)          //攻撃タイプ
                    {
                        _items.DisplayFlag |= ViewDisplayFLag.Type;
                      
                        // AttackType indexes the icon names directly, without the offset used for
                        // tribes.
                        _items.IconName = AbstractManager<MonsterDefineManager>.GetInstance().AttackTypeIconNames[MonsterStatusList[count].baseStatus.AttackType];
                    }
                    else if (managerObject.NowSortAttribute == UnitListComparer.UnitListSortAttribute.TotalPlus)
                    {
                        _items.DisplayFlag |= ViewDisplayFLag.TotalPlus;
                    }
                    else if (managerObject.NowSortAttribute == UnitListComparer.UnitListSortAttribute.HP)          //HP
                    {
                        _items.DisplayFlag |= ViewDisplayFLag.LvIconDraw;
                        _items.DisplayFlag |= ViewDisplayFLag.LvValueDraw;

                        // The current total HP is shown as plain text in place of the level.
                        SetDisplayItemsString(ref _items, MonsterStatusList[count].NowAllHP().ToString());
                    }
                    else if (managerObject.NowSortAttribute == UnitListComparer.UnitListSortAttribute.ATK)          //攻撃力
                    {
                        _items.DisplayFlag |= ViewDisplayFLag.LvIconDraw;
                        _items.DisplayFlag |= ViewDisplayFLag.LvValueDraw;

                        SetDisplayItemsString(ref _items, MonsterStatusList[count].NowAllATK().ToString());
                    }
                    else if (managerObject.NowSortAttribute == UnitListComparer.UnitListSortAttribute.REC)          //回復力
                    {
                        _items.DisplayFlag |= ViewDisplayFLag.LvIconDraw;
                        _items.DisplayFlag |= ViewDisplayFLag.LvValueDraw;

                        SetDisplayItemsString(ref _items, MonsterStatusList[count].NowAllREC().ToString());
                    }
                    else if (managerObject.NowSortAttribute == UnitListComparer.UnitListSortAttribute.Soul)
                    {
                        _items.DisplayFlag |= ViewDisplayFLag.LvIconDraw;
                        _items.DisplayFlag |= ViewDisplayFLag.LvValueDraw;

                        SetDisplayItemsString(ref _items, MonsterStatusList[count].NowBOMBPOW().ToString());
                    }
                    else if (managerObject.NowSortAttribute == UnitListComparer.UnitListSortAttribute.GodPowerLevel)
                    {
                        _items.DisplayFlag |= ViewDisplayFLag.GodPower;
                    }
                    else if (managerObject.NowSortAttribute == UnitListComparer.UnitListSortAttribute.AbilityCount)          //アビリティ数
                    {
                        _items.DisplayFlag |= ViewDisplayFLag.LvIconDraw;
                        _items.DisplayFlag |= ViewDisplayFLag.LvValueDraw;

                        SetDisplayItemsString(ref _items, MonsterStatusList[count].PassiveSkillCount().ToString());
                    }
                    else if (managerObject.NowSortAttribute == UnitListComparer.UnitListSortAttribute.Cost)          //コスト
                    {
                        _items.DisplayFlag |= ViewDisplayFLag.LvIconDraw;
                        _items.DisplayFlag |= ViewDisplayFLag.LvValueDraw;

                        SetDisplayItemsString(ref _items, MonsterStatusList[count].baseStatus.Cost.ToString());
                    }

                   

                    // The accumulated flags, strings and icon name are applied to the cell's panel
                    // in one call.
                    DisplayHomeUnitBoxPartsModelIcon(_items);                                                 //アイコンを変更する

                }



            }
        }

    }

}
