/*
 * Drives the gacha result screen. It sets up each result view for a one-draw or ten-draw layout,
 * fills in costs and step-up details, and builds a framed thumbnail, a parts panel and an optional
 * body figure for every prize. It also plays the move-in animation and the open animation for each
 * prize. ViewUpdate starts CreateObjectCoroutine for each view model, and that coroutine fills
 * PartsModels and ButtonList in prize order; the open animation and the monster-view buttons read
 * these lists later. Animation callbacks set the openFinish, moveFinish and TransitionOn flags,
 * which the coroutines poll once per frame. Event handlers added in InitializeEvent are removed in
 * Destroy in matching pairs.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HomeGatyaResultViewController : HomeViewControllerBase
{
    /// <summary>
    /// Uniform local scale for each prize's thumbnail holder, so the holder is drawn 1.2 times its
    /// anchor's scale.
    /// </summary>
    private const float Scale = 1.2f;

    /// <summary>
    /// Set true by OpenAnimFinish, or directly when no wait is needed, and polled each frame by
    /// PlayOpenAnimCoroutine.
    /// </summary>
    private bool openFinish;
    /// <summary>
    /// Set true by MoveFinishEvent; PlayMoveInAnimCoroutine clears it before triggering the
    /// animations and then waits on it.
    /// </summary>
    private bool moveFinish;

    private List<HomeGatyaResultViewModel> ViewModels;

    /// <summary>
    /// Frame buttons built for the current prizes, each paired with its prize index; rebuilt on
    /// every CreateObjectCoroutine run and read by SetMonsterViewButton.
    /// </summary>
    private List<ButtonInfo> ButtonList;

    /// <summary>
    /// Set true by TransAnim when the open clip reports its transition; PlayOpenAnimCoroutine waits
    /// on it only in the transition case.
    /// </summary>
    private bool TransitionOn = false;

    /// <summary>
    /// One entry per prize, in prize order, holding its parts panel and New flag.
    /// </summary>
    private List<PartsInfo> PartsModels;
    /// <summary>
    /// Each entry is destroyed in Destroy.
    /// </summary>
    private List<GameObject> MiniGraphicObjs;

    public HomeGatyaResultViewController(PlayerInfoManager.UIStatusParameter type, MonoBehaviour coroutineObj) : base(type, coroutineObj)
    {
        ViewModels = new List<HomeGatyaResultViewModel>();
        ButtonList = new List<ButtonInfo>();
        PartsModels = new List<PartsInfo>();
        MiniGraphicObjs = new List<GameObject>();
    }

	public override void InitializeEvent(HomeViewCommandEvent e)
	{
		base.InitializeEvent(e);

        ViewEvents.GatyaResultViewEvent += ResultOpenUnitEvent;
        ViewEvents.GatyaResultSkipEvent += ResultOpenSkipEvent;
        // GatyaResultButtonShow drives both ShowButton and SetMonsterViewButton with the same
        // flag, so the result buttons and the thumbnail frame buttons are enabled or disabled
        // together.
        ViewEvents.GatyaResultButtonShow += ShowButton;
        ViewEvents.GatyaResultButtonShow += SetMonsterViewButton;
        ViewEvents.GatyaResultShowEvent += ResultMoveInEvent;
    }

	/// <summary>
	/// Undoes AddModel and InitializeEvent: removes PlaySound from every sound trigger, destroys
	/// the built parts panels and listed objects, empties the lists and unsubscribes every view
	/// event before the base teardown.
	/// </summary>
	public override void Destroy()
    {
        foreach (var m in ViewModels)
        {
            for (int n = 0; n < m.SoundTriggers.Length; n++)
            {
                m.SoundTriggers[n].PlaySoundDirectEvent -= PlaySound;
            }
        }

        for(int i = 0;i < PartsModels.Count;i++)
        {
            // Null entries are padding for prizes without parts, so they are skipped.
            if (PartsModels[i] != null) GameObject.Destroy(PartsModels[i].Parts.gameObject);
        }

        for(int i = 0;i < MiniGraphicObjs.Count;i++)
        {
            GameObject.Destroy(MiniGraphicObjs[i]);
        }

        PartsModels.Clear();
        PartsModels = null;

        MiniGraphicObjs.Clear();
        MiniGraphicObjs = null;

        ButtonList.Clear();
        ButtonList = null;

        ViewEvents.GatyaResultViewEvent -= ResultOpenUnitEvent;
        ViewEvents.GatyaResultSkipEvent -= ResultOpenSkipEvent;
        ViewEvents.GatyaResultButtonShow -= ShowButton;
        ViewEvents.GatyaResultButtonShow -= SetMonsterViewButton;
        ViewEvents.GatyaResultShowEvent -= ResultMoveInEvent;

        base.Destroy();
    }

    /// <summary>
    /// Starts every result view with only the draw root that matches the draw count; any count
    /// other than 1 selects the ten-draw layout. The buttons stay hidden until
    /// GatyaResultButtonShow fires.
    /// </summary>
    public override void AddModel(HomeInnerUIStatusValueModel m)
    {
		HomeGatyaResultViewModel element = m.ValueObject.GetComponent<HomeGatyaResultViewModel>();
        ViewModels.Add(element);

        if (AbstractManager<GatyaManager>.GetInstance().GetGatyaCount() != 1)
        {
            element.UnitMainRoot_10.SetActive(true);

            element.UnitMainRoot_1.SetActive(false);
        }
        else
        {
            element.UnitMainRoot_1.SetActive(true);
            element.UnitMainRoot_10.SetActive(false);
        }

        element.ButtonObject.SetActive(false);

        element.CompensationButton.SetActive(false);

        element.RetryButton_10.SetActive(false);
        element.RetryButton_1.SetActive(false);

        // Each sound trigger plays through PlaySound; Destroy removes these handlers again.
        for (int s = 0; s < element.SoundTriggers.Length; s++)
        {
            element.SoundTriggers[s].PlaySoundDirectEvent += PlaySound;
        }

        base.AddModel(m);
    }

	/// <summary>
	/// The base update gets null, so Finish is instead handed to the thumbnail coroutines and runs
	/// once the prize objects exist.
	/// </summary>
	public override void ViewUpdate(bool GraphicReflesh, Handler Finish)
    {
		base.ViewUpdate(GraphicReflesh, null);

        // When results are skipped, or some prizes are already open (open index above 0), the
        // ten-draw root's Animator is disabled so that root no longer animates.
        if (AbstractManager<GatyaManager>.GetInstance().GatyaSkipFlg || AbstractManager<GatyaManager>.GetInstance().GatyaResultOpenIndex > 0)
        {
            for (int i = 0; i < ViewModels.Count; i++)
            {
                ViewModels[i].UnitMainRoot_10.GetComponent<Animator>().enabled = false;
            }
        }



        // Only platinum draws fill in the cost and step-up details; any other stone type hides
        // both retry buttons.
        if (AbstractManager<GatyaManager>.GetInstance().GetNowStoneType() == (int)GatyaManager.StoneType.PLATINUM)
        {

            if (AbstractManager<GatyaManager>.GetInstance().GetGatyaCount() == 10)
            {
                for (int i = 0; i < ViewModels.Count; i++)
                {
                    if (AbstractManager<GatyaManager>.GetInstance().IsStepupGacha)
                    {
                        StepUpGachaMasters stepup = AbstractManager<GatyaManager>.GetInstance().NowStepupGachaMaster;

                        ViewModels[i].StepupRoot.SetActive(true);
                        if (stepup != null)
                        {
                            int step = stepup.StepNumber;

                            ViewModels[i].StepNumber.SetSprite("StepNum" + step);
                            // Clamps the step to the last icon: with 3 icons, step 1 lights icon 1
                            // while step 5 lights icon 2.
                            int index = (step < ViewModels[i].StepIcons.Length) ? step : ViewModels[i].StepIcons.Length - 1;
                            for(int n = 0;n < ViewModels[i].StepIcons.Length;n++)
                            {
                                ViewModels[i].StepIcons[n].SetActive(n == index);
                            }

                            string text_content = stepup.AssuranceInformationText;
                            for (int m = 0; m < ViewModels[i].AssuranceText.Length; m++)
                            {
                                ViewModels[i].AssuranceText[m].text = text_content;
                            }

                            // While a step-up gacha is running, the ten-draw cost shown comes from
                            // the step-up master.
                            for(int m = 0;m < ViewModels[i].ExpendText_10.Length;m++)
                            {
                                ViewModels[i].ExpendText_10[m].text = stepup.MultipleSpendValue.ToString();
                            }
                        }
                    }
                    else
                    {
                        // Without a step-up gacha, the cost comes from the current draw master and
                        // the step-up root is hidden.
                        for (int m = 0; m < ViewModels[i].ExpendText_10.Length; m++)
                        {
                            ViewModels[i].ExpendText_10[m].text = AbstractManager<GatyaManager>.GetInstance().GetDrawGachaMaster().MultipleSpendValue.ToString();
                        }
                        ViewModels[i].StepupRoot.SetActive(false);
                    }
                }
            }
            else
            {
                // Any platinum draw count other than 10 writes the single-draw cost labels.
                for (int i = 0; i < ViewModels.Count; i++)
                {
                    for (int m = 0; m < ViewModels[i].ExpendText_1.Length; m++)
                    {
                        // During the guerrilla tutorial the single draw is shown as costing 0.
                        if (AbstractManager<PlayerInfoManager>.GetInstance().TutorialType == (int)TutorialType.GUERRILLA)
                        {
                            ViewModels[i].ExpendText_1[m].text = "0";
                        }
                        else
                        {
                            ViewModels[i].ExpendText_1[m].text = AbstractManager<GatyaManager>.GetInstance().GetDrawSpendValue(false).ToString();
                        }
                    }
                }
            }
            
        }
        else
        {
            for (int i = 0; i < ViewModels.Count; i++)
            {
                ViewModels[i].RetryButton_1.SetActive(false);
                ViewModels[i].RetryButton_10.SetActive(false);
            }
        }

        // Each view model builds its prizes into the anchor array for its layout: Models for
        // multi-draws and Model for a single draw.
        for (int i = 0; i < ViewModels.Count; i++)
        {
            if (AbstractManager<GatyaManager>.GetInstance().GetGatyaCount() != 1)
            {
                SetThumbnailModel(ViewModels[i].Models, Finish);
            }
            else
            {
                SetThumbnailModel(ViewModels[i].Model, Finish);
            }
        }

    }

    private void SetThumbnailModel(GachaUnitObject[] Anchors, Handler Finish)
    {
        CoroutineObject.StartCoroutine(CreateObjectCoroutine(Anchors, Finish));
    }

    /// <summary>
    /// Builds every prize in turn and waits on each factory callback through a flag polled once per
    /// frame, so only one load is in flight at a time. Anchors must hold at least one entry per
    /// prize. Finish is called after the last prize.
    /// </summary>
    private IEnumerator CreateObjectCoroutine(GachaUnitObject[] Anchors, Handler Finish)
    {
        bool loop1 = true, loop2 = true, loop3 = true;
        GameObject thumbnail = null, frame = null, min_gra = null,parts = null;


        // Both lists are rebuilt from scratch so that their entries line up with this run's
        // prizes.
        PartsModels.Clear();
        ButtonList.Clear();
        List<PrizeMonsterStatus> prizes = AbstractManager<GatyaManager>.GetInstance().GetRarityMosters(0);
        for(int i = 0;i < prizes.Count;i++)
        {
            // The prize's Fish value indexes the anchor's element sprite names; for example, value
            // 2 selects ElementSpriteName[2].
            int type = (int)prizes[i].Fish;
            Anchors[i].FishModel.Sprite.spriteId = Anchors[i].FishModel.Sprite.GetSpriteIdByName(Anchors[i].FishModel.ElementSpriteName[type]);
        }

        for (int i = 0; i < prizes.Count; i++)
        {
            df_MonsterStatus ms = prizes[i].Defines;
            int gid = ms.GraphicID;
            int attr = ms.Attribute;

            // loop1 is reused for the parts load below, so it is set true again before that
            // request.
            loop1 = true;
            loop2 = true;
            AbstractManager<MonsterFactory>.GetInstance().CreateThumbnail(gid, null, delegate (GameObject x)
            {
                thumbnail = x;
                loop1 = false;
            });
            while (loop1) { yield return 0; }

            AbstractManager<MonsterFactory>.GetInstance().CreatePlayerFrame(true, delegate (GameObject x)
            {
                frame = x;
                loop2 = false;
            }, delegate ()
            {
            });
            while (loop2) { yield return 0; }

            loop1 = true;
            AbstractManager<HomeFactory>.GetInstance().CreatePartsObjectModel(HomePartsPfefabsModel.PartsName.UnitSaleParts, delegate (GameObject x)
            {
                parts = x;
                loop1 = false;
            });
            while (loop1) { yield return 0; }

            if (thumbnail)
            {
                // An empty holder under the thumbnail anchor carries the unit, frame and parts; it
                // sits 0.1 in front of the anchor on z and is scaled by Scale.
                GameObject monster = new GameObject();
                monster.transform.parent = Anchors[i].ThumbnailAnchor.transform;
                monster.transform.localPosition = new Vector3(0, 0, -0.1f);
                monster.transform.localScale = Vector3.one * Scale;

                monster.ChangeLayer(Anchors[i].ThumbnailAnchor.layer);

                // The loaded thumbnail serves as a template: a copy is placed here, and the
                // template is destroyed at the end of this block, as is the frame template.
                GameObject unitObj = UnityEngine.Object.Instantiate(thumbnail);
                unitObj.transform.parent = monster.transform;
                unitObj.transform.localPosition = Vector3.zero;
                unitObj.transform.localScale = Vector3.one;

                unitObj.ChangeLayer(Anchors[i].ThumbnailAnchor.layer);


                tk2dButton button = null;

                if (frame)
                {
                    GameObject Frame = UnityEngine.Object.Instantiate(frame);
                    Frame.transform.parent = monster.transform;
                    Frame.transform.localPosition = Vector3.zero;
                    Frame.transform.localScale = Vector3.one;
                    Frame.ChangeLayer(Anchors[i].ThumbnailAnchor.layer);

                    var element = Frame.GetComponent<PlayerUnitAttackFrameModel>();

                    // The prize attribute indexes both the deco sprite name table and the frame
                    // sprite name table.
                    element.UnitDecoSprite.GetComponent<tk2dSprite>().SetSprite(element.UnitDecoSpriteNames[attr]);
                    element.UnitFrameSprite.GetComponent<tk2dSprite>().SetSprite(element.UnitFrameSpriteNames[attr]);

                    // When a frame exists, the unit is moved into the frame's MonsterAnchor so it
                    // is drawn inside the frame.
                    unitObj.transform.parent = element.MonsterAnchor.transform;
                    unitObj.transform.localPosition = Vector3.zero;
                    unitObj.transform.localScale = Vector3.one;

                    button = Frame.GetComponent<tk2dButton>();

                    if(button != null)
                    {
                        ButtonInfo bInfo = new ButtonInfo();
                        bInfo.Button = button;
                        // Stores the prize's own Index, not the loop position;
                        // SetMonsterViewButton later sends it as the hold command argument.
                        bInfo.Index = prizes[i].Index;
                        ButtonList.Add(bInfo);
                    }
                }

                if(parts != null)
                {
                    parts.ChangeLayer(Anchors[i].ThumbnailAnchor.layer);

                    parts.transform.parent = monster.transform;
                    parts.transform.localPosition = Vector3.zero;
                    parts.transform.localScale = Vector3.one;

                    HomeUnitBoxPartsModel pm = parts.GetComponent<HomeUnitBoxPartsModel>();
                    // All parts children start hidden; the New marker is switched on later from
                    // isNew.
                    parts.SetActiveAllChilds(false);

                    PartsInfo info = new PartsInfo(pm, prizes[i].isNew);

                    PartsModels.Add(info);
                }

                ala.Add(monster);

                UnityEngine.Object.Destroy(thumbnail);
                if (frame) UnityEngine.Object.Destroy(frame);
            }

            // Keeps PartsModels aligned with prize indices when a prize produced no parts object.
            if (PartsModels.Count <= i) PartsModels.Add(null);

            // Prizes from GatyaResultOpenIndex onward are still unopened and get a body figure
            // unless results are skipped; earlier prizes are already open and show their New
            // marker now. With open index 3, prizes 0 to 2 show New at once and prizes 3 onward
            // load bodies.
            if (i >= AbstractManager<GatyaManager>.GetInstance().GatyaResultOpenIndex)
            {
                if (!AbstractManager<GatyaManager>.GetInstance().GatyaSkipFlg)
                {
                    loop3 = true;
                    // The failure callback clears min_gra and ends the wait, so a missing body is
                    // simply not placed.
                    AbstractManager<MonsterFactory>.GetInstance().CreateBody(gid, delegate (GameObject x)
                    {
                        min_gra = x;
                        loop3 = false;
                    }, delegate ()
                    {
                        min_gra = null;
                        loop3 = false;
                    });
                    while (loop3) { yield return 0; }

                    if (min_gra)
                    {
                        min_gra.transform.parent = Anchors[i].MiniGraphicAnchor.transform;
                        min_gra.transform.localPosition = Vector3.zero;
                        min_gra.transform.localScale = Vector3.one;

                        min_gra.ChangeLayer(Anchors[i].MiniGraphicAnchor.layer);
						min_gra.SetActive(true);

                        ala.Add(min_gra);
                    }
                }
            }
            else
            {
                // PartsModels is indexed by prize; an entry is null when that prize produced no parts object.
                if (PartsModels[i] != null) PartsModels[i].Parts.NewObject.SetActive(PartsModels[i].isNew);
            }

            // Skipping a ten-prize draw reveals every thumbnail anchor, hides the fish placeholder
            // and shows the New markers right away.
            if (AbstractManager<GatyaManager>.GetInstance().GatyaSkipFlg && prizes.Count == 10)
            {
                Anchors[i].ThumbnailAnchor.SetActive(true);
                Anchors[i].FishModel.gameObject.SetActive(false);
                if (PartsModels[i] != null) PartsModels[i].Parts.NewObject.SetActive(PartsModels[i].isNew);
            }
        }

        Finish();
    }


    private void ResultMoveInEvent(Handler Finish)
    {
        CoroutineObject.StartCoroutine(PlayMoveInAnimCoroutine(Finish));
    }

    /// <summary>
    /// Fires the Start trigger on every ten-draw root and waits until any of their EffectTriggers
    /// reports AnimationFinish; it then removes the handler and calls Finish.
    /// </summary>
    private IEnumerator PlayMoveInAnimCoroutine(Handler Finish)
    {
        moveFinish = false;

        for (int t = 0; t < ViewModels.Count; t++)
        {
            ViewModels[t].UnitMainRoot_10.GetComponent<EffectTrigger>().AnimationFinish += MoveFinishEvent;
            Animator anim = ViewModels[t].UnitMainRoot_10.GetComponent<Animator>();
            anim.SetTrigger("Start");
        }

        while (!moveFinish)
        {
            yield return 0;
        }

        for (int t = 0; t < ViewModels.Count; t++)
        {
            ViewModels[t].UnitMainRoot_10.GetComponent<EffectTrigger>().AnimationFinish -= MoveFinishEvent;
        }

        Finish();
    }

    private void MoveFinishEvent()
    {
        moveFinish = true;
    }

    private void ResultOpenUnitEvent(int idx, bool skip, bool trans, Handler Finish)
    {
        CoroutineObject.StartCoroutine(PlayOpenAnimCoroutine(idx, skip, trans, Finish));
    }

    /// <summary>
    /// Plays the open clip for prize idx on every view model, then shows that prize's New marker
    /// and calls Finish. With trans set, the clip restarts from 0, openFinish is set at once, and
    /// the coroutine waits for TransAnim before jumping the clip to its end. Otherwise openFinish
    /// is cleared so the coroutine waits for AnimationFinish; with skip, the clip starts at its
    /// end. A disabled Animation counts as finished and hides the fish placeholder.
    /// </summary>
    private IEnumerator PlayOpenAnimCoroutine(int idx, bool skip, bool trans, Handler Finish)
    {
        EffectTrigger trigger = null;
        Animation anim = null;

        for (int v = 0; v < ViewModels.Count; v++)
        {
            // Uses the same layout choice as ViewUpdate: Models unless there is exactly one draw.
            var unitObjects = (AbstractManager<GatyaManager>.GetInstance().GetGatyaCount() != 1) ? ViewModels[v].Models : ViewModels[v].Model;

            trigger = unitObjects[idx].MainAnchor.GetComponent<EffectTrigger>();
            trigger.AnimationFinish += OpenAnimFinish;
            trigger.AnimationTransition += TransAnim;
            anim = unitObjects[idx].MainAnchor.GetComponent<Animation>();

            if (anim.enabled)
            {
                if (trans) {
                    TransitionOn = false;
                    openFinish = true;
                    anim[ViewModels[v].AnimationNames[0]].time = 0;
                }
                else
                {
                    if (skip) anim[ViewModels[v].AnimationNames[0]].time = anim.GetClip(ViewModels[v].AnimationNames[0]).length;

                    openFinish = false;
                    TransitionOn = true;
                }

                anim.wrapMode = WrapMode.Once;
                anim.Play(ViewModels[v].AnimationNames[0]);
                if (!TransitionOn)
                {
                    while (!TransitionOn)
                    {
                        yield return 0;
                    }

                    anim[ViewModels[v].AnimationNames[0]].time = anim.GetClip(ViewModels[v].AnimationNames[0]).length;
                }
            }
            else
            {
                openFinish = true;
                unitObjects[idx].FishModel.gameObject.SetActive(false);
            }
        }

        while (!openFinish)
        {
            yield return 0;
        }

        if (PartsModels[idx] != null) PartsModels[idx].Parts.NewObject.SetActive(PartsModels[idx].isNew);

        Finish();
    }

    private void OpenAnimFinish()
    {
        openFinish = true;
    }

    private void TransAnim()
    {
        TransitionOn = true;
    }

    private void ResultOpenSkipEvent()
    {

    }

    /// <summary>
    /// For platinum draws, shows the main button and the retry button for the current layout;
    /// otherwise shows the compensation button. Both branches make the objects visible, and enable
    /// only sets whether their tk2dButton reacts.
    /// </summary>
    private void ShowButton(bool enable)
    {
        for (int i = 0; i < ViewModels.Count; i++)
        {
            if (AbstractManager<GatyaManager>.GetInstance().GetNowStoneType() == (int)GatyaManager.StoneType.PLATINUM)
            {
                ViewModels[i].ButtonObject.SetActive(true);
                ViewModels[i].ButtonObject.GetComponent<tk2dButton>().enabled = enable;

                if (AbstractManager<GatyaManager>.GetInstance().GetGatyaCount() != 1)
                {
                    ViewModels[i].RetryButton_10.SetActive(true);
                    ViewModels[i].RetryButton_10.GetComponent<tk2dButton>().enabled = enable;
                }
                else
                {
                    ViewModels[i].RetryButton_1.SetActive(true);
                    ViewModels[i].RetryButton_1.GetComponent<tk2dButton>().enabled = enable;
                }
                
            }
            else
            {
                ViewModels[i].CompensationButton.SetActive(true);
                ViewModels[i].CompensationButton.GetComponent<tk2dButton>().enabled = enable;
            }
        }
    }

    /// <summary>
    /// Registers every frame button with the inner screen manager. A press changes no screen and
    /// runs no command, while a hold plays SE_OK and runs the MONSTER_VIEW special command with the
    /// prize index as its only argument.
    /// </summary>
    private void SetMonsterViewButton(bool enable)
    {
        foreach (ButtonInfo info in ButtonList)
        {
            info.Button.enabled = enable;

            HomeInnerTransitionModel param = new HomeInnerTransitionModel();

            param.Button = info.Button;

            param.DownStateID = 0;
            param.DownType = HomeFactory.HomeScreenType.none;
            param.DownButtonSpecialCommandID = -1;
            param.DownButtonSpecialArguments = null;
            param.HoldStateID = 0;
            param.HoldType = HomeFactory.HomeScreenType.none;
            param.HoldButtonSpecialCommandID = (int)ButtonSpecialCommandID.MONSTER_VIEW;
            param.HoldSoundID = SoundManager.SEID.SE_OK;
            param.HoldButtonSpecialArguments = new int[] { info.Index };

            AbstractManager<HomeInnerScreenManager>.GetInstance().Event.InnerTransitionButtonEvent(param);
        }
    }

    /// <summary>
    /// Forwards a sound trigger's id to the sound manager, with 0 as the second argument.
    /// </summary>
    private void PlaySound(int sid)
    {
        AbstractManager<SoundManager>.GetInstance().PlaySoundZSID(sid, 0);
    }

    /// <summary>
    /// Pairs a frame button with the Index of the prize it shows.
    /// </summary>
    private class ButtonInfo
    {
        public tk2dButton Button;
        public int Index;
    }

    /// <summary>
    /// Holds a prize's parts panel and its New flag, so the marker can be shown when the prize is
    /// opened.
    /// </summary>
    private class PartsInfo
    {
        public HomeUnitBoxPartsModel Parts;
        public bool isNew;

        public PartsInfo(HomeUnitBoxPartsModel model, bool flg)
        {
            Parts = model;
            isNew = flg;
        }
    }
}
