/// <summary>
/// Builds the quest-clear reward screen: it fills every registered view model with the stage name,
/// sale totals, dropped creatures and dropped items, and hides the slots that no reward uses.
/// ViewUpdateCoroutine loads graphics one reward at a time through the CreateObject and
/// CreateMiniGraphic coroutines, and waits on each before starting the next. Rewards not yet
/// revealed get a rarity-coloured cover, and the sale badge and level labels are applied last.
/// After that, the PlayAnimation, GatyaResultButtonShow and Clear02SkipAnimeEvent events drive the
/// reveal animations, the skip flag and the result button. The sale parts kept in SellMonsterList
/// are destroyed in ObjectDelete.
/// </summary>
public class HomeQuestClear02ViewController : HomeViewControllerBase {
    
    /// <summary>
    /// One entry per AddModel call; every view update and animation loop walks all of them.
    /// </summary>
    private System.Collections.Generic.List<HomeQuestClear02ViewModel> ViewModels;
    
    /// <summary>
    /// Sale badge parts created by CreateObject, in the order they finished loading.
    /// ObjectViewRefresh treats position i here as reward unit i, and ObjectDelete destroys them.
    /// </summary>
    private System.Collections.Generic.List<HomeUnitBoxPartsModel> SellMonsterList;
    
    /// <summary>
    /// Cleared when an animation starts and set by AnimFinish when the effect trigger reports the
    /// end; the wait loop in PlayAnimationWaitCoroutine polls it each frame.
    /// </summary>
    private bool finishedAnim;
    
    /// <summary>
    /// Set through SkipAnim; while true, a running reveal animation is jumped to its last frame.
    /// </summary>
    private bool isSkip;
    
    public HomeQuestClear02ViewController(PlayerInfoManager.UIStatusParameter type, UnityEngine.MonoBehaviour CoroutineObj) : 
            base(type, CoroutineObj) {
        this.ViewModels = new System.Collections.Generic.List<HomeQuestClear02ViewModel>();
        this.SellMonsterList = new System.Collections.Generic.List<HomeUnitBoxPartsModel>();
        // With both result indexes at 0, ViewUpdateCoroutine treats every dropped unit and item as
        // not yet revealed and covers each one.
        AbstractManager<QuestManager>.GetInstance().ResultItemIndex = 0;
        AbstractManager<QuestManager>.GetInstance().ResultUnitIndex = 0;
    }
    
    public override void InitializeEvent(HomeViewCommandEvent e) {
        base.InitializeEvent(e);
        this.ViewEvents.Clear02PlayAnimeEvent += this.PlayAnimation;
        this.ViewEvents.GatyaResultButtonShow += this.ShowButton;
        this.ViewEvents.Clear02SkipAnimeEvent += this.SkipAnim;
    }
    
    public override void AddModel(HomeInnerUIStatusValueModel m) {
        base.AddModel(m);
        HomeQuestClear02ViewModel model = m.ValueObject.GetComponent<HomeQuestClear02ViewModel>();
        this.ViewModels.Add(model);
        // The result button stays hidden until the GatyaResultButtonShow event reaches ShowButton.
        model.ButtonObj.SetActive(false);
    }
    
    public override void ObjectDelete() {
        base.ObjectDelete();
        // These parts were parented under anchors in CreateObject, so they must be destroyed here.
        for (int i = 0; i < this.SellMonsterList.Count; i++) {
            UnityEngine.Object.Destroy(this.SellMonsterList[i].gameObject);
        }
        // Clearing the list stops ObjectViewRefresh from indexing objects that were already
        // destroyed.
        this.SellMonsterList.Clear();
    }
    
    public override void Destroy() {
        this.ViewEvents.Clear02PlayAnimeEvent -= this.PlayAnimation;
        this.ViewEvents.GatyaResultButtonShow -= this.ShowButton;
        this.ViewEvents.Clear02SkipAnimeEvent -= this.SkipAnim;
        // Detaches the PlaySound handlers that PlayAnimationWaitCoroutine attaches, for the first
        // ten unit and item sound triggers of the first view model; the null checks skip triggers
        // that never got a handler.
        for (int i = 0; i < 10; i++) {
            if ((this.ViewModels[0].DropUnitSoundTriggers[i].PlaySoundDirectEvent != null)) {
                this.ViewModels[0].DropUnitSoundTriggers[i].PlaySoundDirectEvent -= this.PlaySound;
            }
            if ((this.ViewModels[0].DropItemSoundTriggers[i].PlaySoundDirectEvent != null)) {
                this.ViewModels[0].DropItemSoundTriggers[i].PlaySoundDirectEvent -= this.PlaySound;
            }
        }
        base.Destroy();
    }
    
    public override void ViewUpdate(bool GraphicReflesh, Handler Finish) {
        // The base gets null so it signals nothing itself; Finish goes to the coroutine, which
        // calls it only after all reward graphics have loaded.
        base.ViewUpdate(GraphicReflesh, null);
        this.CoroutineObject.StartCoroutine(this.ViewUpdateCoroutine(GraphicReflesh, Finish));
    }
    
    private System.Collections.IEnumerator ViewUpdateCoroutine(bool GraphicReflesh, Handler Finish) {
        StageInfo stage = AbstractManager<QuestManager>.GetInstance().GetNowSelectStageInfo();
        CRewardUnitList[] rewardUnits = AbstractManager<QuestManager>.GetInstance().GetResultGetMonsterData();
        CRewardItemList[] rewardItems = AbstractManager<QuestManager>.GetInstance().GetResultGetItemData();
        System.Collections.Generic.List<BoxMonsterStatusInfo> monsterInfos = new System.Collections.Generic.List<BoxMonsterStatusInfo>();
        System.Collections.Generic.List<ItemInfoModelBase> itemInfos = new System.Collections.Generic.List<ItemInfoModelBase>();
        if ((rewardUnits != null)) {
            for (int i = 0; (i < rewardUnits.Length); i++) {
                // A reward's UserUnitsNumber is one above its box ID. For example, UserUnitsNumber
                // 3 looks up box 2. The same offset is used when matching sale selections below.
                monsterInfos.Add(AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID((rewardUnits[i].UserUnitsNumber - 1)));
            }
        }
        if ((rewardItems != null)) {
            for (int i = 0; (i < rewardItems.Length); i++) {
                itemInfos.Add(AbstractManager<ItemDefineManager>.GetInstance().GetItemInfo(rewardItems[i].ItemCategoryMastersId, rewardItems[i].MastersId));
            }
        }
        for (int i = 0; (i < this.ViewModels.Count); i++) {
            for (int ii = 0; (ii < this.ViewModels[i].QuestName.Length); ii++) {
                this.ViewModels[i].QuestName[ii].text = stage.StageName;
            }
            for (int ii = 0; (ii < this.ViewModels[i].SalePoint.Length); ii++) {
                this.ViewModels[i].SalePoint[ii].text = AbstractManager<SaleManager>.GetInstance().TotalTradePoint.ToString();
            }
            for (int ii = 0; (ii < this.ViewModels[i].SaleMoney.Length); ii++) {
                this.ViewModels[i].SaleMoney[ii].text = AbstractManager<SaleManager>.GetInstance().TotalMoney.ToString();
            }
            // Slots from itemCount onward are hidden. With 2 items and 5 slots, frames 2 to 4 are
            // switched off. ItemFrames must be at least as long as DropItemObjects.
            int itemCount = ((rewardItems != null) ? rewardItems.Length : 0);
            for (int ii = itemCount; (ii < this.ViewModels[i].DropItemObjects.Length); ii++) {
                this.ViewModels[i].ItemFrames[ii].SetActive(false);
            }
            // The "no item" message shows only when the list is null or empty.
            this.ViewModels[i].NoGetItemMessage.SetActive((itemCount == 0));
            int unitCount = ((rewardUnits != null) ? rewardUnits.Length : 0);
            // Unused unit slots lose both their frame and their main anchor, so PlayAnimation is
            // never started on them.
            for (int ii = unitCount; (ii < this.ViewModels[i].DropUnitObjects.Length); ii++) {
                this.ViewModels[i].UnitFrames[ii].SetActive(false);
                this.ViewModels[i].DropUnitObjects[ii].MainAnchor.SetActive(false);
            }
            this.ViewModels[i].NoGetUnitMessage.SetActive((unitCount == 0));
        }
        // Graphics are loaded per view model, then per reward. Each reward waits for its loads
        // before the next starts, so SellMonsterList fills in reward order.
        for (int i = 0; (i < this.ViewModels.Count); i++) {
            if ((rewardUnits != null)) {
                for (int ii = 0; (ii < rewardUnits.Length); ii++) {
                    // Each load's completion callback clears its own flag. The flag is captured
                    // per iteration, so later rewards cannot clear it.
                    bool loadingThumbnail = true;
                    bool loadingMiniGraphic = false;
                    BoxMonsterStatusInfo info = monsterInfos[ii];
                    this.SetCreateObject(info.MonsterStatus.MonsterGraphicID, info.MonsterStatus.baseStatus.Attribute, info.BoxID, this.ViewModels[i].DropUnitObjects[ii].ThumbnailAnchor, GraphicReflesh, delegate {
                                loadingThumbnail = false;
                            });
                    // Units at or after ResultUnitIndex are still hidden: a fish cover is shown
                    // and the body graphic is loaded for the reveal. Earlier units show their
                    // thumbnail directly.
                    if ((ii >= AbstractManager<QuestManager>.GetInstance().ResultUnitIndex)) {
                        loadingMiniGraphic = true;
                        this.ViewModels[i].DropUnitObjects[ii].FishModel.gameObject.SetActive(true);
                        int spriteIndex = 0;
                        // Rarity picks the cover sprite: 1 and 2 give 0, 3 gives 1, 4 gives 2 and
                        // 5 gives 3. Any other rarity falls back to 0.
                        switch (info.MonsterStatus.baseStatus.Rare) {
                            case 1:
                            case 2:
                                spriteIndex = 0;
                                break;
                            case 3:
                                spriteIndex = 1;
                                break;
                            case 4:
                                spriteIndex = 2;
                                break;
                            case 5:
                                spriteIndex = 3;
                                break;
                        }
                        string spriteName = this.ViewModels[i].DropUnitObjects[ii].FishModel.ElementSpriteName[spriteIndex];
                        int spriteId = this.ViewModels[i].DropUnitObjects[ii].FishModel.Sprite.GetSpriteIdByName(spriteName);
                        this.ViewModels[i].DropUnitObjects[ii].FishModel.Sprite.SetSprite(spriteId);
                        this.SetCreateMiniGraphic(info.MonsterStatus.MonsterGraphicID, this.ViewModels[i].DropUnitObjects[ii].MiniGraphicAnchor, delegate {
                                    loadingMiniGraphic = false;
                                });
                    }
                    else {
                        this.ViewModels[i].DropUnitObjects[ii].FishModel.gameObject.SetActive(false);
                        this.ViewModels[i].DropUnitObjects[ii].ThumbnailAnchor.SetActive(true);
                    }
                    // Waits until both the thumbnail and, for hidden units, the body graphic have
                    // reported completion.
                    for (; (loadingThumbnail || loadingMiniGraphic); ) {
                        yield return 0;
                    }
                }
            }
            if ((rewardItems != null)) {
                for (int ii = 0; (ii < rewardItems.Length); ii++) {
                    bool loadingItem = true;
                    ItemInfoModelBase item = itemInfos[ii];
                    this.SetCreateObject_Item(item.GraphicID, this.ViewModels[i].DropItemObjects[ii].ItemAnchor, false, GraphicReflesh, delegate {
                                loadingItem = false;
                            });
                    // The item graphic must finish loading before the cover is chosen. This wait
                    // keeps item loads one at a time.
                    for (; loadingItem; ) {
                        yield return 0;
                    }
                    // Same reveal rule as for units, using ResultItemIndex. Rarities 1 to 4 map to
                    // bag sprites 0 to 3, and any other value uses 0.
                    if ((ii >= AbstractManager<QuestManager>.GetInstance().ResultItemIndex)) {
                        int spriteIndex = 0;
                        switch (item.Rarity) {
                            case 1:
                                spriteIndex = 0;
                                break;
                            case 2:
                                spriteIndex = 1;
                                break;
                            case 3:
                                spriteIndex = 2;
                                break;
                            case 4:
                                spriteIndex = 3;
                                break;
                        }
                        this.ViewModels[i].DropItemObjects[ii].ItemBag.gameObject.SetActive(true);
                        string spriteName = this.ViewModels[i].DropItemObjects[ii].ItemBag.ElementSpriteName[spriteIndex];
                        int spriteId = this.ViewModels[i].DropItemObjects[ii].ItemBag.Sprite.GetSpriteIdByName(spriteName);
                        this.ViewModels[i].DropItemObjects[ii].ItemBag.Sprite.SetSprite(spriteId);
                    }
                    else {
                        this.ViewModels[i].DropItemObjects[ii].ItemBag.gameObject.SetActive(false);
                        this.ViewModels[i].DropItemObjects[ii].ItemAnchor.SetActive(true);
                    }
                }
            }
        }
        int[] selectBoxIDs = AbstractManager<SaleManager>.GetInstance().GetNowSelectBoxIDArray();
        System.Collections.Generic.List<int> saleIndexes = new System.Collections.Generic.List<int>();
        // Collects, in selection order, the reward indexes of units that are among the selected
        // sale boxes. For example, selected boxes [7, 4] and reward box IDs [4, 9, 7] give [2, 0].
        for (int i = 0; (i < selectBoxIDs.Length); i++) {
            if ((rewardUnits != null)) {
                for (int ii = 0; (ii < rewardUnits.Length); ii++) {
                    if ((selectBoxIDs[i] == (rewardUnits[ii].UserUnitsNumber - 1))) {
                        saleIndexes.Add(ii);
                    }
                }
            }
        }
        this.ObjectViewRefresh(saleIndexes.ToArray(), monsterInfos.ToArray());
        // Runs only after every graphic and label above is in place, so the caller's next step
        // sees a finished screen.
        Finish();
    }
    
    public void SetCreateObject(int GraphicID, int Attribute, int BoxID, UnityEngine.GameObject Anchors, bool GraphicReflesh, 
            Handler Finish) {
        this.CoroutineObject.StartCoroutine(this.CreateObject(GraphicID, Attribute, BoxID, Anchors, GraphicReflesh, Finish));
    }
    
    /// <summary>
    /// Does nothing but call Finish when GraphicReflesh is false. The thumbnail is loaded first,
    /// then the attack frame and the sale parts are requested together, and the coroutine waits for
    /// both.
    /// </summary>
    private System.Collections.IEnumerator CreateObject(int GraphicID, int attribute, int BoxID, UnityEngine.GameObject Anchor, bool GraphicReflesh, 
            Handler Finish) {
        UnityEngine.GameObject obj1 = null;
        UnityEngine.GameObject obj2 = null;
        UnityEngine.GameObject obj3 = null;
        bool loop1 = true;
        bool loop2 = false;
        bool loop3 = false;
        HomeUnitBoxPartsModel PartsModel = null;
        if (GraphicReflesh) {
            int ID = GraphicID;
            int Attribute = attribute;
            AbstractManager<MonsterFactory>.GetInstance().CreateThumbnail(ID, null, delegate (UnityEngine.GameObject a) {
                        obj1 = a;
                        loop1 = false;
                    });
            for (; loop1; ) {
                yield return 0;
            }
            loop2 = true;
            AbstractManager<MonsterFactory>.GetInstance().CreatePlayerFrame(true, delegate (UnityEngine.GameObject b) {
                        obj2 = b;
                        loop2 = false;
                    }, delegate {
                        loop2 = false;
                    });
            loop3 = true;
            AbstractManager<HomeFactory>.GetInstance().CreatePartsObjectModel(HomePartsPfefabsModel.PartsName.UnitSaleParts, delegate (UnityEngine.GameObject b) {
                        obj3 = b;
                        loop3 = false;
                    });
            for (; (loop2 || loop3); ) {
                yield return 0;
            }
            // The sale parts sit directly under the anchor and are recorded for ObjectViewRefresh
            // and ObjectDelete.
            if ((obj3 != null)) {
                obj3.ChangeLayer(Anchor.layer);
                obj3.transform.parent = Anchor.transform;
                obj3.transform.localPosition = new UnityEngine.Vector3(0f, 0f, 0f);
                obj3.transform.localScale = UnityEngine.Vector3.one;
                PartsModel = obj3.GetComponent<HomeUnitBoxPartsModel>();
                this.SellMonsterList.Add(PartsModel);
            }
            if ((obj1 != null)) {
                // A new container under the anchor holds copies of the loaded thumbnail and frame.
                // The factory objects themselves are destroyed at the end of this block.
                UnityEngine.GameObject addObj = new UnityEngine.GameObject();
                addObj.transform.parent = Anchor.transform;
                addObj.transform.localPosition = UnityEngine.Vector3.zero;
                addObj.transform.localScale = UnityEngine.Vector3.one;
                addObj.layer = Anchor.layer;
                UnityEngine.GameObject addobj1 = UnityEngine.Object.Instantiate(obj1);
                addobj1.transform.parent = addObj.transform;
                addobj1.transform.localPosition = UnityEngine.Vector3.zero;
                addobj1.transform.localScale = UnityEngine.Vector3.one;
                addobj1.layer = Anchor.layer;
                tk2dButton button = null;
                if ((obj2 != null)) {
                    UnityEngine.GameObject addobj2 = UnityEngine.Object.Instantiate(obj2);
                    addobj2.transform.parent = addObj.transform;
                    addobj2.transform.localPosition = new UnityEngine.Vector3(0f, 0f, 0f);
                    addobj2.transform.localScale = UnityEngine.Vector3.one;
                    addobj2.ChangeLayer(Anchor.layer);
                    PlayerUnitAttackFrameModel elementModel = addobj2.GetComponent<PlayerUnitAttackFrameModel>();
                    // Attribute indexes both sprite name arrays, so it must be a valid index into
                    // each. The thumbnail copy is then moved into the frame's monster anchor.
                    elementModel.UnitDecoSprite.GetComponent<tk2dSprite>().SetSprite(elementModel.UnitDecoSpriteNames[Attribute]);
                    elementModel.UnitFrameSprite.GetComponent<tk2dSprite>().SetSprite(elementModel.UnitFrameSpriteNames[Attribute]);
                    addobj1.transform.parent = elementModel.MonsterAnchor.transform;
                    addobj1.transform.localPosition = UnityEngine.Vector3.zero;
                    addobj1.transform.localScale = UnityEngine.Vector3.one;
                    UnityEngine.BoxCollider collider = addobj2.GetComponent<UnityEngine.BoxCollider>();
                    button = addobj2.GetComponent<tk2dButton>();
                }
                this.ala.Add(addObj);
                // A tap runs special command 15 and a hold opens the creature detail. Both carry
                // this unit's BoxID as their only argument.
                if ((button != null)) {
                    HomeInnerTransitionModel model = new HomeInnerTransitionModel();
                    model.Button = button;
                    model.DownStateID = 0;
                    model.DownType = HomeFactory.HomeScreenType.none;
                    model.DownButtonSpecialCommandID = 15;
                    model.DownButtonSpecialArguments = new int[] {
                            BoxID};
                    model.HoldStateID = 0;
                    model.HoldType = HomeFactory.HomeScreenType.none;
                    model.HoldButtonSpecialCommandID = (int)ButtonSpecialCmmandID.ID.speDetailMonster;
                    model.HoldButtonSpecialArguments = new int[] {
                            BoxID};
                    AbstractManager<HomeInnerScreenManager>.GetInstance().Event.InnerTransitionButtonEvent(model);
                }
                // The copies made by Instantiate stay in place, so the originals returned by the
                // factory are no longer needed.
                UnityEngine.Object.Destroy(obj1);
                if ((obj2 != null)) {
                    UnityEngine.Object.Destroy(obj2);
                }
            }
        }
        Finish();
    }
    
    private void SetCreateMiniGraphic(int gid, UnityEngine.GameObject Anchor, Handler Finish) {
        this.CoroutineObject.StartCoroutine(this.CreateMiniGraphic(gid, Anchor, Finish));
    }
    
    /// <summary>
    /// Loads the creature body used as the reveal graphic. The failure callback also clears loop3,
    /// so a failed load still ends the wait and Finish runs.
    /// </summary>
    private System.Collections.IEnumerator CreateMiniGraphic(int gid, UnityEngine.GameObject anchor, Handler Finish) {
        bool loop3 = true;
        UnityEngine.GameObject min_gra = null;
        AbstractManager<MonsterFactory>.GetInstance().CreateBody(gid, delegate (UnityEngine.GameObject x) {
                    min_gra = x;
                    loop3 = false;
                }, delegate {
                    loop3 = false;
                });
        for (; loop3; ) {
            yield return 0;
        }
        // Unity's bool conversion of a GameObject is false both for null and for a destroyed
        // object, so a failed load skips placement.
        if (min_gra) {
            min_gra.transform.parent = anchor.transform;
            min_gra.transform.localPosition = UnityEngine.Vector3.zero;
            min_gra.transform.localScale = UnityEngine.Vector3.one;
            min_gra.ChangeLayer(anchor.layer);
            min_gra.SetActive(true);
            this.ala.Add(min_gra);
        }
        Finish();
    }
    
    /// <summary>
    /// Looks up each sale parts entry by its position in SellMonsterList. The badge number is that
    /// entry's place in the sale list plus one. With SaleNum [2, 0], part 2 shows "1" and part 0
    /// shows "2". A repeated index in SaleNum makes Dictionary.Add throw.
    /// </summary>
    private void ObjectViewRefresh(int[] SaleNum, BoxMonsterStatusInfo[] MonsterInfos) {
        System.Collections.Generic.Dictionary<int, int> SaleIndex = new System.Collections.Generic.Dictionary<int, int>();
        for (int i = 0; i < SaleNum.Length; i++) {
            SaleIndex.Add(SaleNum[i], i);
        }
        for (int i = 0; i < this.SellMonsterList.Count; i++) {
            HomeUnitBoxPartsModel model = this.SellMonsterList[i];
            // Starts from all children off, so only the sale and level parts switched on below are
            // visible.
            model.gameObject.SetActiveAllChilds(false);
            if ((SaleIndex.ContainsKey(i) != false)) {
                model.SaleObject.SetActive(true);
                model.SaleCount.text = (SaleIndex[i] + 1).ToString();
            }
            // Parts beyond the number of reward units get no level label.
            if ((i < MonsterInfos.Length)) {
                model.LevelObject.SetActive(true);
                for (int ii = 0; ii < model.LevelCount.Length; ii++) {
                    model.LevelCount[ii].text = ("Lv." + MonsterInfos[i].MonsterStatus.Level.ToString());
                }
            }
        }
    }
    
    private void PlayAnimation(int type, int idx, Handler Finish) {
        this.CoroutineObject.StartCoroutine(this.PlayAnimationWaitCoroutine(type, idx, Finish));
    }
    
    /// <summary>
    /// Type 0 animates the dropped unit at idx, and any other type animates the dropped item at
    /// idx. Handlers are attached on every view model, but only the last view model's trigger and
    /// animation are kept and played.
    /// </summary>
    private System.Collections.IEnumerator PlayAnimationWaitCoroutine(int type, int idx, Handler Finish) {
        EffectTrigger trigger = null;
        AnimationSoundTrigger s_trigger = null;
        UnityEngine.Animation anim = null;
        string anim_name = string.Empty;
        this.finishedAnim = false;
        if ((type == 0)) {
            for (int i = 0; (i < this.ViewModels.Count); i++) {
                trigger = this.ViewModels[i].DropUnitObjects[idx].MainAnchor.GetComponent<EffectTrigger>();
                trigger.AnimationFinish += this.AnimFinish;
                anim = this.ViewModels[i].DropUnitObjects[idx].MainAnchor.GetComponent<UnityEngine.Animation>();
                anim_name = this.ViewModels[i].AnimationNames[type];
                s_trigger = this.ViewModels[i].DropUnitSoundTriggers[idx];
                s_trigger.PlaySoundDirectEvent += this.PlaySound;
            }
        }
        else {
            for (int i = 0; (i < this.ViewModels.Count); i++) {
                trigger = this.ViewModels[i].DropItemObjects[idx].Root.GetComponent<EffectTrigger>();
                trigger.AnimationFinish += this.AnimFinish;
                anim = this.ViewModels[i].DropItemObjects[idx].Root.GetComponent<UnityEngine.Animation>();
                anim_name = this.ViewModels[i].AnimationNames[type];
                s_trigger = this.ViewModels[i].DropItemSoundTriggers[idx];
                s_trigger.PlaySoundDirectEvent += this.PlaySound;
            }
        }
        // The clip plays once so it stops at its end, where the effect trigger signals completion.
        anim.wrapMode = UnityEngine.WrapMode.Once;
        anim.Play(anim_name);
        for (; !this.finishedAnim; ) {
            // While skipping, the clip time is set to the clip length each frame until AnimFinish
            // fires.
            if ((this.isSkip && (anim[anim_name].time != anim.GetClip(anim_name).length))) {
                anim[anim_name].time = anim.GetClip(anim_name).length;
            }
            yield return 0;
        }
        // The handler is detached before Finish so a later call does not receive this finish
        // signal.
        trigger.AnimationFinish -= this.AnimFinish;
        Finish();
    }
    
    private void AnimFinish() {
        this.finishedAnim = true;
    }
    
    /// <summary>
    /// Shows the button that AddModel hid, on every view model.
    /// </summary>
    private void ShowButton(bool enable) {
        for (int i = 0; (i < this.ViewModels.Count); i++) {
            this.ViewModels[i].ButtonObj.SetActive(true);
        }
    }
    
    private void SkipAnim(bool flg) {
        this.isSkip = flg;
    }
}
