/*
 * Builds a growth-preview screen for the monster currently being viewed. On each view update it
 * reads the pending added levels and works out the money cost. It fills every registered view
 * model with current and future stats, max-level markers, money labels and the grow effect. It
 * then builds two thumbnails per model one after another, and calls the finish handler only once
 * they are all done. AddModel must fill the model list before ViewUpdate runs, InitializeEvent
 * hooks the glow event, and Destroy unhooks it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

// @Override  全画面手動で書く
public class HomeGrow1ViewController : HomeViewControllerBase {

    Coroutine CreateCoroutineData = null;
    /// <summary>
    /// Filled by AddModel; every ViewUpdate pass writes to each entry in order, so an empty list
    /// means only the finish handler runs.
    /// </summary>
    List<HomeGrow1ViewModel> ViewModels;

    public HomeGrow1ViewController(PlayerInfoManager.UIStatusParameter type, MonoBehaviour CoroutineObj) : base (type, CoroutineObj) {
        // AddLevel starts at 0 and is overwritten from GlowPlusNum at the start of each update
        // coroutine.
        ViewModels = new List<HomeGrow1ViewModel>();
        AddLevel = 0;
        GlowEffectController = new GlowEffectObjectInfo(CoroutineObj);
    }

    public override void AddModel(HomeInnerUIStatusValueModel m)
    {
        base.AddModel(m);
        // The HomeGrow1ViewModel component on the model's ValueObject is kept so the update can
        // write straight into its label arrays and toggle its objects.
        var model = m.ValueObject.GetComponent<HomeGrow1ViewModel> ();
        ViewModels.Add (model);
    }

    int AddLevel;
    GlowEffectObjectInfo GlowEffectController;
    public override void InitializeEvent( HomeViewCommandEvent e ) {
        base.InitializeEvent(e);
        // Glow events are forwarded to SetGlowUpEffect, which needs GlowEffectController from the
        // constructor.
        ViewEvents.GlowEffectOnEvent += SetGlowUpEffect;
    }

    public override void Destroy() {
        // Assigning null drops every handler on GlowEffectOnEvent, not only this one, before the
        // controller it calls into is destroyed.
        ViewEvents.GlowEffectOnEvent = null;
        if (GlowEffectController != null)
            GlowEffectController.Destroy();
        
        base.Destroy();
    }


    public override void ViewUpdate(bool GraphicReflesh, Handler Finish)
    {
        base.ViewUpdate(GraphicReflesh, Finish);
        // The coroutine runs on CoroutineObject and receives Finish, which it calls only after all
        // thumbnails are built.
        CoroutineObject.StartCoroutine(ViewUpdateCoroutine( GraphicReflesh,Finish));
    }

    IEnumerator ViewUpdateCoroutine(bool GraphicReflesh,Handler Finish) {
        AddLevel = AbstractManager<HomeInnerScreenManager>.GetInstance().GetNowInfo().GlowPlusNum;
        BoxMonsterStatusInfo Info = AbstractManager<UnitViewManager>.GetInstance().GetViewMonster01Info();
        int exp = 0;
        if (Info.MonsterStatus != null) {
            // The cost is the cumulative table total at the future level minus the total at the
            // current level; for example, totals of 1000 at level 10 and 1300 at level 13 with
            // AddLevel 3 give 300.
            exp = AbstractManager<PlayerInfoManager>.GetInstance().GetAllMonsterEXP(Info.MonsterStatus.baseStatus.ExpTableID, AddLevel + Info.MonsterStatus.Level);
            exp -= AbstractManager<PlayerInfoManager>.GetInstance().GetAllMonsterEXP(Info.MonsterStatus.baseStatus.ExpTableID, Info.MonsterStatus.Level);
        }
            
        // Stays true when no monster is shown, so the money label and grow effect are never
        // switched to the short-of-money state in that case.
        bool isEnoughMoney = true;
        if(Info.MonsterStatus!=null){
            isEnoughMoney = exp <= AbstractManager<PlayerInfoManager>.GetInstance().MyMoney;
        }
        //一括処理のため他の制御のやり方は少し異なる

        for (int i = 0; i < ViewModels.Count; i++) {
            // These three objects are reset on every pass so markers from a previously shown
            // monster do not remain; the checks below turn them back on as needed.
            ViewModels [i].LevelMaxObject.SetActive (false);
            ViewModels [i].Level_FutureMaxObject.SetActive (false);
            ViewModels [i].GrowOffObject.SetActive (true);

            for (int j = 0; j < ViewModels [i].Level.Length; j++) {
                // Each field can have several labels; all get the same text, or an empty string
                // when no monster is selected.
                if (Info.MonsterStatus != null) {
                    ViewModels [i].Level [j].text = Info.MonsterStatus.Level.ToString();
                } else {
                    ViewModels [i].Level [j].text = string.Empty;
                }

            }

            for (int j = 0; j < ViewModels [i].Level_Future.Length; j++) {
                if (Info.MonsterStatus != null) {
                    ViewModels [i].Level_Future [j].text = (Info.MonsterStatus.Level + AddLevel).ToString ();
                } else {
                    ViewModels [i].Level_Future [j].text = string.Empty;
                }

            }

            if (Info.MonsterStatus != null){
                // The two markers are independent; for example, level 48 with AddLevel 2 and
                // MaxLevel 50 shows only the future marker, while level 50 shows both.
                if (Info.MonsterStatus.Level >= Info.MonsterStatus.baseStatus.MaxLevel) {
                    ViewModels [i].LevelMaxObject.SetActive (true);
                }

                if (Info.MonsterStatus.Level + AddLevel >= Info.MonsterStatus.baseStatus.MaxLevel) {
                    ViewModels [i].Level_FutureMaxObject.SetActive (true);

                }
            }

            for (int j = 0; j < ViewModels [i].HP.Length; j++) {
                if (Info.MonsterStatus != null) {
                    ViewModels [i].HP [j].text = Info.MonsterStatus.NowHP().ToString();
                } else {
                    ViewModels [i].HP [j].text = string.Empty;
                }
            }

            for (int j = 0; j < ViewModels [i].HP_Future.Length; j++) {
                if (Info.MonsterStatus != null) {
                    // The future stats come from FutureHP, FutureATK, FutureREC and FutureBomPow,
                    // called with the current level plus AddLevel, while the current stats use the
                    // Now methods.
                    ViewModels [i].HP_Future [j].text = Info.MonsterStatus.FutureHP (Info.MonsterStatus.Level + AddLevel).ToString ();
                } else {
                    ViewModels [i].HP_Future [j].text = string.Empty;
                }
            }

            for (int j = 0; j < ViewModels [i].ATK.Length; j++) {
                if (Info.MonsterStatus != null) {
                    ViewModels [i].ATK [j].text = Info.MonsterStatus.NowATK().ToString();
                } else {
                    ViewModels [i].ATK [j].text = string.Empty;
                }
            }

            for (int j = 0; j < ViewModels [i].ATK_Future.Length; j++) {
                if (Info.MonsterStatus != null) {
                    ViewModels [i].ATK_Future [j].text = Info.MonsterStatus.FutureATK (Info.MonsterStatus.Level + AddLevel).ToString ();
                } else {
                    ViewModels [i].ATK_Future [j].text = string.Empty;
                }

            }

            for (int j = 0; j < ViewModels [i].REC.Length; j++) {
                if (Info.MonsterStatus != null) {
                    ViewModels [i].REC [j].text = Info.MonsterStatus.NowREC().ToString();
                } else {
                    ViewModels [i].REC [j].text = string.Empty;
                }

            }

            for (int j = 0; j < ViewModels [i].REC_Future.Length; j++) {
                if (Info.MonsterStatus != null) {
                    ViewModels [i].REC_Future [j].text = Info.MonsterStatus.FutureREC (Info.MonsterStatus.Level + AddLevel).ToString ();
                } else {
                    ViewModels [i].REC_Future [j].text = string.Empty;

                }
            }

            for (int j = 0; j < ViewModels [i].SkillPower.Length; j++) {
                if (Info.MonsterStatus != null) {
                    ViewModels [i].SkillPower [j].text = Info.MonsterStatus.NowBOMBPOW ().ToString();
                } else {
                    ViewModels [i].SkillPower [j].text = string.Empty;

                }
            }

            for (int j = 0; j < ViewModels [i].SkillPower_Future.Length; j++) {
                if (Info.MonsterStatus != null) {
                    ViewModels [i].SkillPower_Future [j].text = Info.MonsterStatus.FutureBomPow (Info.MonsterStatus.Level + AddLevel).ToString ();
                } else {
                    ViewModels [i].SkillPower_Future [j].text = string.Empty;
                }

            }

            // With no monster, GrowEffectObject keeps its previous state and GrowOffObject stays
            // active from the reset above.
            if (Info.MonsterStatus != null) {
                if (AddLevel == 0) {
                    ViewModels [i].GrowEffectObject.SetActive (false);
                } else {
                    //ちゃんと成長させられる状況
                    if (isEnoughMoney) {
                        // Only when levels are pending and affordable is the effect shown and the
                        // off object hidden; if money is short, the off object stays visible.
                        ViewModels [i].GrowEffectObject.SetActive (true);
                        ViewModels [i].GrowOffObject.SetActive (false);
                    } else {
                        ViewModels [i].GrowEffectObject.SetActive (false);
                    }
                }
            }

            for (int j = 0; j < ViewModels [i].MyMoney.Length; j++) {
                // Only the first money label gets the style prefix and inline styling; every other
                // label, and the first label when money suffices, has styling switched off so an
                // earlier short-of-money look does not linger.
                if (j == 0 && !isEnoughMoney) {
                    //所持金でフォント切り替え
                    ViewModels [i].MyMoney [j].inlineStyling = true;
                    ViewModels [i].MyMoney [j].text = "^m02" + AbstractManager<PlayerInfoManager>.GetInstance().MyMoney.ToString ();
                } else {
                    if (ViewModels [i].MyMoney [j].inlineStyling) {
                        ViewModels [i].MyMoney [j].inlineStyling = false;
                    }
                    ViewModels [i].MyMoney [j].text = AbstractManager<PlayerInfoManager>.GetInstance().MyMoney.ToString ();
                }
            }

            for (int j = 0; j < ViewModels [i].UseMoney.Length; j++) {
                // Displays the same difference that decided isEnoughMoney; it is 0 when no monster
                // is shown.
                ViewModels [i].UseMoney [j].text = exp.ToString ();
            }
            
            for(int j = 0; j < ViewModels[i].AddLevel.Length; j++) {
                // For example, AddLevel 3 shows "+3".
                ViewModels[i].AddLevel[j].text = "+" + AddLevel.ToString();
            }
        }

        for (int i = 0; i < ViewModels.Count; i++) {
            bool loop = true;
            // Each model needs at least two MonsterAnchor entries. Anchor 0 and then anchor 1 are
            // built one at a time, and the flag loop yields a frame until each build's callback
            // clears it.
            SetCreateObject_ThumbNail (ViewModels [i].MonsterAnchor [0], Info.MonsterStatus, GraphicReflesh, () => {
                loop = false;
            });
            while(loop)yield return 0;      
            loop = true;
            SetCreateObject_ThumbNail (ViewModels [i].MonsterAnchor [1], Info.MonsterStatus, GraphicReflesh, () => {
                loop = false;
            });
            while(loop)yield return 0;      
        }
        //Finish()のとこでキャラ変更したりでモデルが破棄されて参照落ちした
        Finish.Invoke();
    }


    /// <summary>
    /// Note the argument order swap: the anchor comes first here but second in the coroutine.
    /// </summary>
    public void SetCreateObject_ThumbNail(GameObject Anchors, MonsterStatusInfo b_info, bool GraphicReflesh, Handler Finish) {
        CoroutineObject.StartCoroutine(CreateObject_ThumbNail(b_info, Anchors, GraphicReflesh, Finish));
    }

    IEnumerator CreateObject_ThumbNail(MonsterStatusInfo status, GameObject Anchor, bool GraphicReflesh, Handler Finish)
    {
        GameObject obj1 = null;
        GameObject obj2 = null;
        bool loop1 = true;
        // loop2 is set true only just before the frame request, so it is not awaited when no
        // graphics are built.
        bool loop2 = false;

        if(status != null )
        {
            if(GraphicReflesh == true )
            {
                //各種画像取得
                int ID = status.baseStatus.GraphicID;
                int Attribute = status.baseStatus.Attribute;
                // The wait below ends only when this callback runs and stores the returned
                // template.
                AbstractManager<MonsterFactory>.GetInstance().CreateThumbnail ( ID, null, (GameObject a) => {
                    obj1 = a;
                    loop1 = false;
                });
                while( loop1 )yield return 0;
                loop2 = true;
                // Both callbacks clear loop2 so either outcome ends the wait; the second one
                // leaves obj2 null, so the thumbnail is placed without a frame.
                AbstractManager<MonsterFactory>.GetInstance().CreatePlayerFrame ( true, (GameObject b) => {
                    obj2 = b;
                    loop2 = false;
                }, () => {
                    loop2 = false;
                });
                while(loop2)yield return 0;

                if( obj1 != null ) {
                    // An empty container under the anchor takes the anchor's layer; the copies are
                    // parented to it so the whole thumbnail sits at the anchor's origin.
                    GameObject addObj = new GameObject();
                    addObj.transform.parent = Anchor.transform;
                    addObj.transform.localPosition = Vector3.zero;
                    addObj.transform.localScale = Vector3.one;
                    addObj.layer = Anchor.layer;
                    GameObject addobj1 = UnityEngine.Object.Instantiate(obj1) as GameObject;
                    addobj1.transform.parent = addObj.transform;
                    addobj1.transform.localPosition = Vector3.zero;
                    addobj1.transform.localScale = Vector3.one;
                    addobj1.layer = Anchor.layer;
                    if( obj2 != null ) {
                        GameObject addobj2 = UnityEngine.Object.Instantiate(obj2) as GameObject;
                        addobj2.transform.parent = addObj.transform;
                        addobj2.transform.localPosition = new Vector3( 0.0f, 0.0f, 0.0f );
                        addobj2.transform.localScale = Vector3.one;
                        addobj2.ChangeLayer(Anchor.layer);
                        PlayerUnitAttackFrameModel elementModel = addobj2.GetComponent<PlayerUnitAttackFrameModel>();
                        // Attribute indexes both sprite name arrays, so it must lie within their
                        // bounds.
                        elementModel.UnitDecoSprite.GetComponent<tk2dSprite>().SetSprite(elementModel.UnitDecoSpriteNames[Attribute]);
                        elementModel.UnitFrameSprite.GetComponent<tk2dSprite>().SetSprite(elementModel.UnitFrameSpriteNames[Attribute]);
                        // Once a frame exists, the thumbnail copy is moved into the frame's
                        // MonsterAnchor so the frame wraps it, and its position and scale are
                        // reset there.
                        addobj1.transform.parent = elementModel.MonsterAnchor.transform;
                        addobj1.transform.localPosition = Vector3.zero;
                        addobj1.transform.localScale = Vector3.one;

                        // Disabling the button and collider keeps this preview copy from taking
                        // taps.
                        addobj2.GetComponent<tk2dButton>().enabled = false;
                        addobj2.GetComponent<BoxCollider>().enabled = false;

                    }
                    ala.Add(addObj);

                    // Only the instantiated copies are kept under the container, so the fetched
                    // templates are destroyed once they have been copied.
                    UnityEngine.Object.Destroy(obj1);
                    if( obj2 != null ) {
                        UnityEngine.Object.Destroy(obj2);
                    }
                }
            }
        }
        // Runs on every path, including a null status or GraphicReflesh false, so the caller's
        // wait loop always gets released once the coroutine reaches here.
        Finish();
    }

    void SetGlowUpEffect(int ATK, int Rec, int HP) {
        // The three values are passed on in a different order, with HP last in the event and ATK,
        // Rec, HP in GlowUpPlay.
        GlowEffectController.GlowUpPlay (ATK, Rec, HP);
    }

}
