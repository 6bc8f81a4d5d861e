/*
 * Builds and refreshes a home-screen status view from a list of UI models, and creates thumbnails,
 * models, icons and cards for it on a host MonoBehaviour's coroutines. AddModel registers each
 * model and, for scrollable ones, a scroll with ScrollManager, keyed by the model's list index.
 * ViewUpdate, NowViewScrollReset and Destroy then walk the same index-to-scroll map. Each
 * SetCreateObject_* call starts a coroutine that waits frame by frame for factory callbacks,
 * places the result under an anchor and records the root in ala. ObjectDelete destroys those
 * roots, and ViewUpdate runs it before redrawing when graphics are refreshed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HomeViewControllerBase
{
	#region 

	public const string ColorLackOfMoney = "^m02";
	public const string ColorLackOfLevel = "^m02";
    #endregion

    /// <summary>
    /// Models in registration order; a model's index in this list is the key used for its scroll in
    /// ScrollTouchIDDict.
    /// </summary>
    protected List<HomeInnerUIStatusValueModel> model = new List<HomeInnerUIStatusValueModel>();
    protected PlayerInfoManager.UIStatusParameter m_type;
    /// <summary>
    /// Maps a model's index in model to the scroll ID that ScrollManager returned for it; only
    /// models with ScrollMoveFlg set get an entry.
    /// </summary>
    protected Dictionary<int,int> ScrollTouchIDDict;
    /// <summary>
    /// Host that runs every coroutine started here, since this class is not itself a MonoBehaviour.
    /// </summary>
    protected MonoBehaviour CoroutineObject;
    /// <summary>
    /// Root objects created by the SetCreateObject_* coroutines, kept so that ObjectDelete can
    /// destroy them on the next graphic refresh.
    /// </summary>
    protected List<GameObject> ala;

    protected int ViewUnitNumber;       //どのユニットを表示するか 0,1,2
    protected int SelectMonsterNumber;  //どのモンスターを表示するか
    protected HomeViewCommandEvent ViewEvents;

    public HomeViewControllerBase(PlayerInfoManager.UIStatusParameter type,MonoBehaviour CoroutineObj)
    {
        m_type = type;
        ScrollTouchIDDict = new Dictionary<int, int>();
        CoroutineObject = CoroutineObj;
        ala = new List<GameObject>();
    }

    public void SetViewUnitNumber(int Num)
    {
        ViewUnitNumber = Num;
    }

    public void SetSelectMonsterNumber(int Num)
    {
        SelectMonsterNumber = Num;
    }

    public void SetVariableReflesh(bool Reflesh)
    {
        VariableReflesh = Reflesh;
    }

    /// <summary>
    /// The SelectNum argument only picks the unit list; the slot comes from the SelectMonsterNumber
    /// field. With a member count of 5, selection 3 gives units[3].Main, 7 gives units[2].Sub and
    /// 12 gives box entry 2.
    /// </summary>
    protected BoxMonsterStatusInfo GetNowSelectMonsterInfo(int SelectNum)
    {
        var units = AbstractManager<PlayerInfoManager>.GetInstance().GetNowSelectUnitPlusHelper(SelectNum);
        BoxMonsterStatusInfo info = null;
        var unitMenberCount = AbstractManager<PlayerInfoManager>.GetInstance().MaxUnitMenberCount;
        // The first band of selection numbers addresses main members.
        if (SelectMonsterNumber < unitMenberCount)
        {
            info = units[SelectMonsterNumber].Main;
        }
        else if (SelectMonsterNumber < (unitMenberCount * 2))
        {
            info = units[SelectMonsterNumber - unitMenberCount].Sub;
        }
        else
        {
            // Selection numbers past both bands index into the current box list.
            var boxnum = (SelectMonsterNumber - (unitMenberCount * 2));
            info = AbstractManager<BoxManager>.GetInstance().GetNowBoxInfo()[boxnum];
        }
        return info;
    }

    public virtual void InitializeEvent(HomeViewCommandEvent e)
    {
        ViewEvents = e;
    }

    /// <summary>
    /// Call order matters: the scroll key is model.Count - 1 taken after the Add, so it equals this
    /// model's index in model.
    /// </summary>
    public virtual void AddModel(HomeInnerUIStatusValueModel m)
    {
        model.Add(m);

        if (m.ScrollMoveFlg)
        {
            //スクロールを作成
            Camera camera = null;
            // The camera that handles touches for the scroll is chosen by the collider's layer.
            // Layers not listed fall back to the current screen camera.
            if (m.ScrollCollider.gameObject.layer == (int)Def.Layer.CutIn1 || m.ScrollCollider.gameObject.layer == (int)Def.Layer.UnitMove)
            {
                camera = AbstractManager<WindowManager>.GetInstance().GetInnerCamera();

            }
            else if (m.ScrollCollider.gameObject.layer == (int)Def.Layer.UnitOver)
            {
                camera = AbstractManager<HomeInnerScreenManager>.GetInstance().OverCamera;
            }
            else if (m.ScrollCollider.gameObject.layer == (int)Def.Layer.UnitOver2)
            {
                camera = AbstractManager<HomeInnerScreenManager>.GetInstance().Over2Camera;
            }
            else if (m.ScrollCollider.gameObject.layer == (int)Def.Layer.UnitScreen2)
            {
                camera = AbstractManager<HomeInnerScreenManager>.GetInstance().Screen2Camera;
            }
            else 
            {
                camera = AbstractManager<ScreenManager>.GetInstance().NowScreenCamera;
            }
            var ScrollID = AbstractManager<ScrollManager>.GetInstance().AddScroll(m.ScrollCollider, camera, m.MoveRoot, m.ScrollBarRoot);
            // Dictionary.Add throws if the key already exists.
            ScrollTouchIDDict.Add(model.Count - 1, ScrollID);

            // A MoveMaxLength of zero leaves ScrollManager's maximum position as it is.
            if(m.MoveMaxLength != 0)
            {
                AbstractManager<ScrollManager>.GetInstance().SetMoveMaxPosition(ScrollID, m.MoveMaxLength);
            }
        }
    }

    /// <summary>
    /// Destroys every root collected in ala and empties the list, so later create calls start from
    /// an empty set.
    /// </summary>
    public virtual void ObjectDelete()
    {
        if (ala.Count >= 0)
        {
            for (int i = 0; i < ala.Count; ++i)
            {
                GameObject.Destroy(ala[i]);
            }
            ala.Clear();
        }
    }

    /// <summary>
    /// Clears the models and asks ScrollManager to clear every scroll ID registered by AddModel.
    /// Objects held in ala are not touched here; ObjectDelete handles those.
    /// </summary>
    public virtual void Destroy()
    {
        model.Clear();

        var keys = ScrollTouchIDDict.Keys;
        List<int> sl = new List<int>();
        // The IDs are copied into a plain list before the call because ClearScrollDict takes an
        // array.
        foreach (var k in keys)
        {
            sl.Add(ScrollTouchIDDict[k]);
        }
        AbstractManager<ScrollManager>.GetInstance().ClearScrollDict(sl.ToArray());
    }

    /// <summary>
    /// On a graphic refresh, the old objects are deleted first so that the create calls that follow
    /// do not stack on top of them. SetScroll is then called once per non-null model in list order,
    /// UpdateLatestId runs once after all of them, and Finish runs last if it was given.
    /// </summary>
    public virtual void ViewUpdate(bool GraphicReflesh, Handler Finish)
    {
        if (GraphicReflesh)
        {
            ObjectDelete();
        }
        for (int i = 0; i < model.Count; ++i)
        {
	        if (model[i] != null)
			{
                AbstractManager<ScrollManager>.GetInstance().SetScroll(model[i].ScrollMoveFlg);
	        }
		}
        AbstractManager<ScrollManager>.GetInstance().UpdateLatestId();

        if (Finish != null) { Finish(); }
    }

    public virtual void Update()
    {

    }

    protected void PlaySound(int sid)
    {
        AbstractManager<SoundManager>.GetInstance().PlaySoundZSID(sid, 0);
    }

    /// <summary>
    /// Returns quietly when the model, its sprite or the sprite's collection is missing. Only 0, 1
    /// and 2 select a sprite name; any other value hides the sprite.
    /// </summary>
    public void SetAttackAttribute(AttackAttributeChangeModel model,int num)
    {
        if (model == null)
        {
            return;
        }

        if (model.Sprite == null)
        {
            return;
        }

        if (model.Sprite.Collection == null)
        {
            return;
        }
		
		// For example, num 2 shows SpriteNames[2], while 3 or -1 hides the sprite.
		if (num <= -1 || num >= 3)
		{
			model.Sprite.gameObject.SetActive(false);
		}
		else
		{
			model.Sprite.gameObject.SetActive(true);
			model.Sprite.SetSprite(model.SpriteNames[num]);
		}
    }

    /// <summary>
    /// Unlike SetAttackAttribute, the sprite is shown even when its collection is null; only the
    /// sprite name is skipped in that case.
    /// </summary>
    public void SetElement(ElementChengeModel model,int Element)
    {
        if (model == null)
        {
            return;
        }

		// -1 and 5 hide the element sprite. Any other value is used directly as an index into
		// ElementSpriteName.
		if (Element == -1 || Element == 5)
		{
			model.Sprite.gameObject.SetActive(false);
		}
		else
		{
			model.Sprite.gameObject.SetActive(true);
	        if (model.Sprite.Collection != null)
	        {
	            model.Sprite.SetSprite(model.ElementSpriteName[Element]);
	        }
		}
    }

    /// <summary>
    /// model is used without a null check, unlike the neighbouring setters.
    /// </summary>
    public void SetRace(RaceChangeModel model,int raceType)
    {
        //無色、なしの場合非表示
        if (raceType == -1 || raceType == 0)
        {
            model.gameObject.SetActive(false);
        }
        else
        {
            model.gameObject.SetActive(true);
            // Race values start at 1, so raceType 3 shows SpriteNames[2]. Values above the array
            // length, or below -1, fall back to SpriteNames[0].
            if (0 < raceType && raceType <= model.SpriteNames.Length)
            {
                model.Sprite.SetSprite(model.SpriteNames[raceType - 1]);
            }
            else
            {
                model.Sprite.SetSprite(model.SpriteNames[0]);
            }
        }
    }

    /// <summary>
    /// Shows the first rare objects and hides the rest. For example, rare 3 with five objects
    /// activates indices 0 to 2 and hides 3 and 4; rare 0 or less hides all of them.
    /// </summary>
    public void SetRare(RareCountModel model,int rare)
    {
        if (model == null)
        {
            return;
        }

        for (int i = 0; i < model.RareObject.Length; ++i)
        {
            if (i < rare)
            {
                model.RareObject[i].SetActive(true);
            }
            else
            {
                model.RareObject[i].SetActive(false);
            }
        }
    }

    // --- Rod ---
    protected void SetCreateObject_RodThumbNail(RodStatus status, GameObject Anchors, bool createFrame, bool GraphicReflesh, Handler Finish)
    {
        // Runs on CoroutineObject; Finish is called when the coroutine ends, including when it
        // creates nothing.
        CoroutineObject.StartCoroutine(CreateObject_RodThumbNail(status, Anchors, createFrame, GraphicReflesh, Finish));
    }

    /// <summary>
    /// Thumbnail creation and the optional frame request run at the same time; the loop waits until
    /// both flags are cleared.
    /// </summary>
    private IEnumerator CreateObject_RodThumbNail(RodStatus status, GameObject Anchor, bool createFrame, bool GraphicReflesh, Handler Finish)
    {
        //フレーム画像
        RodFrameModel frame_model = null;
        //本体画像
        GameObject obj1 = null, obj2 = null;
        // loop2 starts false so that the wait ignores the frame unless createFrame sets it to true
        // just before the request.
        bool loop1 = true, loop2 = false;


        if (status != null && GraphicReflesh)
        {
            int ID = status.RodGraphicID;
            // Both the object callback and the second callback clear loop1, so the wait ends
            // whether or not an object arrives.
            AbstractManager<RodFactory>.GetInstance().CreateThumbnail(ID, ((GameObject a) =>
            {
                obj1 = a;
                loop1 = false;
            }), (() =>
            {
                loop1 = false;
            }));
            if (createFrame)
            {
                loop2 = true;
                AbstractManager<RodFactory>.GetInstance().CreateFrame(((GameObject a) =>
               {
                   obj2 = a;
                   loop2 = false;
               }), () =>
               {
                   loop2 = false;
               });
            }
            while (loop1 || loop2)
            {
                yield return 0;
            }

            // The frame object is reparented directly, but the thumbnail is copied with
            // Instantiate. The factory's original is then destroyed once the copy is placed.
            if (Anchor != null) {
                if (obj1 != null)
                {
                    //生成したオブジェクトを管理するオブジェクト
                    GameObject addObj = new GameObject();
                    addObj.transform.parent = Anchor.transform;
                    addObj.transform.localPosition = Vector3.zero;
                    addObj.transform.localScale = Vector3.one;
                    addObj.layer = Anchor.layer;
                    GameObject addobj1 = GameObject.Instantiate(obj1) as GameObject;
                    if (obj2 != null)
                    {
                        obj2.transform.parent = addObj.transform;
                        obj2.transform.localPosition = Vector3.zero;
                        obj2.transform.localScale = Vector3.one;
                        obj2.layer = Anchor.layer;
                        // frame_model is used right after GetComponent, so the frame prefab is
                        // expected to carry a RodFrameModel.
                        frame_model = obj2.GetComponent<RodFrameModel>();
                        
                        //アクセサリは外しておく
                        frame_model.EquipObject.SetActive(false);

                        SetElement(frame_model.FrameElement, status.RodAttribute);
                    }
                    //親子関係を変更して画像部分を画面に表示されるようにする
                    //フレームがある場合
                    if (createFrame && frame_model != null)
                    {
                        // With a frame, the thumbnail sits at the frame's ThumbAnchor; otherwise
                        // it sits directly under the container.
                        addobj1.transform.parent = frame_model.ThumbAnchor.transform;
                    }
                    else
                    {
                        addobj1.transform.parent = addObj.transform;
                    }
                    addobj1.transform.localPosition = Vector3.zero;
                    addobj1.transform.localScale = Vector3.one;
                    addobj1.layer = Anchor.layer;

                    // Only the container goes into ala; destroying it later also removes the frame
                    // and thumbnail beneath it.
                    ala.Add(addObj);
                    GameObject.Destroy(obj1);
                }
            }
            else
            {
                //管理オブジェクトがない場合は生成した画像部分のみ削除
                if (obj1 != null) { GameObject.Destroy(obj1); }
            }
        }

        // Finish is invoked without a null check, so callers must pass one. The same holds for
        // every create coroutine below.
        Finish();
    }

    // --- Rod --- ROD
    protected void SetCreateObject_RodModel(RodStatus status, GameObject Anchors, bool GraphicReflesh, Handler Finish)
    {
        // Starts the rod model coroutine; the model object is used as delivered, not copied.
        CoroutineObject.StartCoroutine(CreateObject_RodModel(status, Anchors, GraphicReflesh, Finish));
    }

    private IEnumerator CreateObject_RodModel(RodStatus status, GameObject Anchor, bool GraphicReflesh, Handler Finish)
    {
        //本体画像
        GameObject obj1 = null;
        bool loop1 = true;

        if (status != null && GraphicReflesh)
        {
            int ID = status.RodGraphicID;
            AbstractManager<RodFactory>.GetInstance().CreateRodModel(ID, ((GameObject a) =>
            {
                obj1 = a;
                loop1 = false;
            }), (() =>
            {
                loop1 = false;
            }));

            // Waits frame by frame until either factory callback has cleared loop1.
            while (loop1)
            {
                yield return 0;
            }

            if (obj1 != null)
            {
                // Anchor is used without a null check here and is activated before the model is
                // placed under it.
                Anchor.SetActive(true);
                //生成したオブジェクトを管理するオブジェクト
                GameObject addObj = new GameObject();
                addObj.transform.parent = Anchor.transform;
                addObj.transform.localPosition = Vector3.zero;
                addObj.transform.localScale = Vector3.one;
                addObj.layer = Anchor.layer;

                // The delivered object itself is placed under the container, so it is not
                // destroyed afterwards as the copied thumbnails are.
                GameObject addobj1 = obj1;
                addobj1.transform.parent = addObj.transform;
                addobj1.transform.localPosition = Vector3.zero;
                addobj1.transform.localScale = Vector3.one;
                // ChangeLayer is used rather than setting the layer field, which affects only the
                // root object.
                addobj1.ChangeLayer(Anchor.layer);
                ala.Add(addObj);

                // The "Rod" trigger is set only once the animator's object is active in the
                // hierarchy. GetComponent returns null if there is no Animator, and then no
                // trigger is set.
                OnActivePlayAnimator("Rod", addobj1.GetComponent<Animator>());
            }
        }

        Finish();
    }

    private void OnActivePlayAnimator(string name, Animator setAnimator)
    {
        CoroutineObject.StartCoroutine(OnActivePlayAnimatorCoroutine(name, setAnimator));
    }

    /// <summary>
    /// Yields one frame at a time while the animator exists but is inactive in the hierarchy.
    /// Unity's equality treats a destroyed Animator as null, so the wait also ends if it is
    /// destroyed.
    /// </summary>
    private IEnumerator OnActivePlayAnimatorCoroutine(string name, Animator setAnimator)
    {
        while (true)
        {
            if (null != setAnimator)
            {
                if (!setAnimator.gameObject.activeInHierarchy)
                {
                    yield return 0;
                }
                else
                {
                    break;
                }
            }
            else
            {
                break;
            }
        }

        if (null != setAnimator)
        {
            setAnimator.SetTrigger(name);
        }
    }

    // --- Item --- アイテム
    protected void SetCreateObject_Item(int GraphicID, GameObject Anchors, bool createFrame, bool GraphicReflesh, Handler Finish)
    {
        // Same flow as the rod thumbnail, but driven by a bare graphic ID with no status object.
        CoroutineObject.StartCoroutine(CreateObject_Item(GraphicID, Anchors, createFrame, GraphicReflesh, Finish));
    }

    private IEnumerator CreateObject_Item(int GraphicID, GameObject Anchor, bool createFrame, bool GraphicReflesh, Handler Finish)
    {
        //フレーム画像
        ItemFrameModel frame_model = null;
        //本体画像
        GameObject obj1 = null, obj2 = null;
        bool loop1 = true, loop2 = false;


        if (GraphicReflesh)
        {
            int ID = GraphicID;
            AbstractManager<ItemGraphicFactory>.GetInstance().CreateThumbnail(ID, ((GameObject a) =>
            {
                obj1 = a;
                loop1 = false;
            }),(() =>
            {
                loop1 = false;
            }));
            // The item frame request takes only an object callback, so loop2 is cleared only when
            // that callback runs.
            if (createFrame)
            {
                loop2 = true;
                AbstractManager<ItemGraphicFactory>.GetInstance().CreateItemFrame(((GameObject a) =>
               {
                   obj2 = a;
                   loop2 = false;
               }));
            }
            while (loop1 || loop2)
            {
                yield return 0;
            }

            // Anchor is used without a null check here, unlike the rod thumbnail.
            if (obj1 != null)
            {
                //生成したオブジェクトを管理するオブジェクト
                GameObject addObj = new GameObject();
                addObj.transform.parent = Anchor.transform;
                addObj.transform.localPosition = Vector3.zero;
                addObj.transform.localScale = Vector3.one;
                addObj.layer = Anchor.layer;
                GameObject addobj1 = GameObject.Instantiate(obj1) as GameObject;
                if (obj2 != null)
                {
                    obj2.transform.parent = addObj.transform;
                    obj2.transform.localPosition = Vector3.zero;
                    obj2.transform.localScale = Vector3.one;
                    obj2.layer = Anchor.layer;
                    frame_model = obj2.GetComponent<ItemFrameModel>();

                    //レアリティ表示を非表示にする
                    for (int i = 0; i < frame_model.RareStarObjects.Length; ++i)
                    {
                        frame_model.RareStarObjects[i].SetActive(false);
                    }
                }
                //親子関係を変更して画像部分を画面に表示されるようにする
                //フレームがある場合
                if (createFrame && frame_model != null)
                {
                    addobj1.transform.parent = frame_model.ThumbAnchor.transform;
                }
                else
                {
                    addobj1.transform.parent = addObj.transform;
                }
                addobj1.transform.localPosition = Vector3.zero;
                addobj1.transform.localScale = Vector3.one;
                addobj1.layer = Anchor.layer;

                ala.Add(addObj);
                GameObject.Destroy(obj1);
            }
        }

        Finish();
    }

    // --- Unit --- ユニット
    public void SetCreateObject_MonsterThumbNail(int GraphicID, int Attribute, GameObject Anchors, bool GraphicReflesh, Handler Finish)
    {
        // Public entry for a monster thumbnail framed by attribute; the frame is always requested.
        CoroutineObject.StartCoroutine(CreateObject_MonsterThumbNail(GraphicID, Attribute, Anchors, GraphicReflesh, Finish));
    }

    private IEnumerator CreateObject_MonsterThumbNail(int GraphicID,int attribute, GameObject Anchor, bool GraphicReflesh, Handler Finish)
    {
        //フレーム画像
        GameObject obj1 = null,obj2 = null;
        bool loop1 = true,loop2 = false;


        if (GraphicReflesh)
        {
            int ID = GraphicID;
            int Attribute = attribute;
            // Only the object callback is passed for the thumbnail, so loop1 is cleared only when
            // that callback runs.
            AbstractManager<MonsterFactory>.GetInstance().CreateThumbnail(ID, null, ((GameObject __model) =>
            {
                obj1 = __model;
                loop1 = false;
            }));
            // The frame is requested every time, so the wait always covers both requests.
            loop2 = true;
            AbstractManager<MonsterFactory>.GetInstance().CreatePlayerFrame(true, ((GameObject model) =>
            {
                obj2 = model;
                loop2 = false;
            }), (() =>
            {
                loop2 = false;
            }));
            while (loop1 || loop2)
            {
                yield return 0;
            }

            if (obj1 != null)
            {
                //生成したオブジェクトを管理するオブジェクト
                GameObject addObj = new GameObject();
                addObj.transform.parent = Anchor.transform;
                addObj.transform.localPosition = Vector3.zero;
                addObj.transform.localScale = Vector3.one;
                addObj.layer = Anchor.layer;
                GameObject addobj1 = GameObject.Instantiate(obj1) as GameObject;
                addobj1.transform.parent = addObj.transform;
                addobj1.transform.localPosition = Vector3.zero;
                addobj1.transform.localScale = Vector3.one;
                addobj1.layer = Anchor.layer;
                if (obj2 != null)
                {
                    // Both the frame and the thumbnail are placed as copies, and both originals
                    // are destroyed once the copies are in place.
                    GameObject addobj2 = GameObject.Instantiate(obj2) as GameObject;
                    addobj2.transform.parent = addObj.transform;
                    addobj2.transform.localPosition = new Vector3(0, 0, 0);
                    addobj2.transform.localScale = Vector3.one;
                    addobj2.ChangeLayer(Anchor.layer);

                    var elementModel = addobj2.GetComponent<PlayerUnitAttackFrameModel>();
                    // Attribute indexes both name arrays directly, so it must lie within their
                    // bounds; for example, Attribute 1 selects entry 1 of each array.
                    elementModel.UnitDecoSprite.GetComponent<tk2dSprite>().SetSprite(elementModel.UnitDecoSpriteNames[Attribute]);
                    elementModel.UnitFrameSprite.GetComponent<tk2dSprite>().SetSprite(elementModel.UnitFrameSpriteNames[Attribute]);

                    // The thumbnail copy moves from the container to the frame's MonsterAnchor,
                    // and its position and scale are reset to fit there.
                    addobj1.transform.parent = elementModel.MonsterAnchor.transform;

                    addobj1.transform.localPosition = Vector3.zero;
                    addobj1.transform.localScale = Vector3.one;
                }
                ala.Add(addObj);
                GameObject.Destroy(obj1);
                if (obj2 != null)
                {
                    GameObject.Destroy(obj2);
                }
            }
        }

        Finish();
    }

    // --- Passive --- 相性図
    public void SetCreateObject_TypeIcon(int PassiveID, GameObject Anchors, bool GraphicReflesh, Handler Finish)
    {
        // Creates a passive skill icon under the anchor.
        CoroutineObject.StartCoroutine(CreateObject_TypeIcon(PassiveID, Anchors, GraphicReflesh, Finish));
    }

    private IEnumerator CreateObject_TypeIcon(int PassiveID, GameObject Anchor, bool GraphicReflesh, Handler Finish)
    {
        //本体画像
        GameObject obj1 = null;
        bool loop1 = true;

        if (GraphicReflesh)
        {
            int ID = PassiveID;
            AbstractManager<PassiveSkillIconFactory>.GetInstance().CreatePassiveSkillIcon(ID, ((GameObject a) =>
            {
                obj1 = a;
                loop1 = false;
            }), (() =>
            {
                loop1 = false;
            }));
            while (loop1)
            {
                yield return 0;
            }

            if (obj1 != null)
            {
                // The icon object itself is parented to the anchor and stored in ala without a
                // container, so ObjectDelete destroys the icon directly.
                GameObject addObj = obj1;
                addObj.transform.parent = Anchor.transform;
                addObj.transform.localPosition = Vector3.zero;
                addObj.transform.localScale = Vector3.one;
                addObj.ChangeLayer(Anchor.layer);
                ala.Add(addObj);
            }
        }

        Finish();
    }

    // --- stand ---
    public void SetCreateObject_Stand(int graphicID, GameObject Anchor, bool GraphicReflesh, Handler Finish)
    {
        // Unlike the other create entries, the started coroutine's handle is kept in
        // CreateCoroutineDataBase.
        CreateCoroutineDataBase = CoroutineObject.StartCoroutine(CreateObject(graphicID, Anchor, GraphicReflesh, Finish));
    }

    /// <summary>
    /// Requests the card for the graphic ID, waits until either callback clears loop1, then places
    /// a copy under a new container on the anchor and destroys the original.
    /// </summary>
    private IEnumerator CreateObject(int grhicID, GameObject Anchor, bool GraphicReflesh, Handler Finish)
    {
        //フレーム画像
        GameObject obj1 = null;
        bool loop1 = true;


        if (GraphicReflesh)
        {
            AbstractManager<MonsterFactory>.GetInstance().CreateCard(grhicID, ((GameObject __model) =>
            {
                obj1 = __model;
                loop1 = false;
            }), (() =>
            {
                loop1 = false;
            }));
            while (loop1)
            {
                yield return 0;
            }

            if (obj1 != null)
            {
                //生成したオブジェクトを管理するオブジェクト
                GameObject addObj = new GameObject();
                addObj.transform.parent = Anchor.transform;
                addObj.transform.localPosition = Vector3.zero;
                addObj.transform.localScale = Vector3.one;
                addObj.layer = Anchor.layer;
                GameObject addobj1 = GameObject.Instantiate(obj1) as GameObject;
                addobj1.transform.parent = addObj.transform;
                addobj1.transform.localPosition = Vector3.zero;
                addobj1.transform.localScale = Vector3.one;
                addobj1.layer = Anchor.layer;

                ala.Add(addObj);
                GameObject.Destroy(obj1);
            }
        }

        Finish();
    }

    /// <summary>
    /// Walks the model indices and resets the scroll position only for indices that had a scroll
    /// registered by AddModel.
    /// </summary>
    public void NowViewScrollReset()
    {
	    for (int i = 0; i < model.Count; ++i)
	    {
            //ScrollのResetを行う
            //スクロール座標のリセットを行う
            if (ScrollTouchIDDict.ContainsKey(i))
            {
                AbstractManager<ScrollManager>.GetInstance().InitScrollPosition(ScrollTouchIDDict[i]);
            }
	    }
    }

    /// <summary>
    /// Handle of the most recent SetCreateObject_Stand coroutine; each call overwrites it.
    /// </summary>
    private UnityEngine.Coroutine CreateCoroutineDataBase;

    /// <summary>
    /// Set from outside through SetVariableReflesh.
    /// </summary>
    protected bool VariableReflesh;
}
