/*
 * Builds a list of passive skill slots from an array of skill IDs, each slot showing a slot
 * number, a skill name and a description. SetCreateObjects starts GraphicRefleshCoroutine, which
 * stores the IDs. On the first refresh it creates anchors and one description panel per anchor
 * through InitCreateCoroutine, then adds buttons. ActiveUpdate runs the base pass, then
 * CreateObjectThumbnail starts per-position loads and ObjectViewRefresh fills the text from the
 * passive skill manager. SkillIDs is indexed by list position.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HomeVariablePassiveListController : HomeVariableControllerBase
{
    /// <summary>
    /// Kept so ActiveUpdate can read the current IDs. It stays null until the first
    /// SetCreateObjects call.
    /// </summary>
    private int[] SkillIDs = null;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="m"> 実態ガラス瓶データ</param>
    /// <param name="CoroutineObj"> コルーチン用のオブジェクト</param>
    /// <returns></returns> 
    public HomeVariablePassiveListController(HomeVariableModel m, MonoBehaviour CoroutineObj)          //コンストラクタ
        : base(m, CoroutineObj)
    {

        //カメラの初期化
        SetActiveCheckCamera(AbstractManager<WindowManager>.GetInstance().GetInnerCamera());
    }

    /// <summary>
    /// モンスターリストオブジェクト生成関数
    /// </summary>
    /// <param name="StatusInfoList"> 各キャラの情報</param>
    /// <param name="GraphicReflesh"> 更新フラグ</param>
    /// <param name="Finish">処理完了通知コールバック</param>
    /// <returns></returns> 
    public  void SetCreateObjects(int[] SkillIDs, bool GraphicReflesh, Handler Finish)
    {
        // Returns at once. Finish is called from the coroutine when it completes.
        CoroutineObject.StartCoroutine(GraphicRefleshCoroutine(SkillIDs, GraphicReflesh, Finish));
    }


    /// <summary>
    /// モンスターリストオブジェクト生成のコルーチン関数
    /// </summary>
    /// <param name="StatusInfoList"> 各キャラの情報</param>
    /// <param name="GraphicReflesh"> 更新フラグ</param>
    /// <param name="Finish">処理完了通知コールバック</param>
    /// <returns></returns> 
    private IEnumerator GraphicRefleshCoroutine(int[] SkillIDs, bool GraphicReflesh, Handler Finish)
    {
        this.SkillIDs = SkillIDs;//モンスターリスト情報所得
        if (GraphicReflesh == true)                     //更新処理の場合
        {
            // The view count follows the ID count on every refresh.
            SetViewCount(SkillIDs.Length);

            // Anchors and panels are built only on the first refresh. Later refreshes keep the
            // existing anchors.
            if (AnchorList == null )        //vaiableがNUll最初の生成時
            {
                AnchorCreate(SkillIDs.Length, model.PlacementRevers, 10);
                bool loop = true;
                // The loop flag is cleared by InitCreateCoroutine's callback. Waiting for it keeps
                // AddButtons from running before every slot has its panel.
                CoroutineObject.StartCoroutine(InitCreateCoroutine(delegate() { loop = false; }));
                while (loop) yield return 0;

                AddButtons();

                ActiveUpdate();
            }
            else         //初回ではない
            {
                AddButtons();
            }

        }
        // Finish is called on every path, including when GraphicReflesh is false.
        Finish();                                      //全てのオブジェクト生成終了時、通知を送る
    }


    /// <summary>
    /// オブジェクトの初期生成
    /// </summary>
    /// <param name="Finish">処理完了通知コールバック</param>
    /// <returns></returns>
    private IEnumerator InitCreateCoroutine(Handler Finish)
    {
        ViewObject.Clear();                               //削除
        GameObject MonsterPanelDiscription = null;
        GameObject ViewObj = null;
        bool loop = false;

        // キャラオブジェクトを生成する
        for (int count = 0; count < AnchorList.Count; count++)
        {
            loop = true;
            // Only one part is loaded per slot, and the coroutine waits a frame at a time for its
            // callback.
            AbstractManager<HomeFactory>.GetInstance().CreatePartsObjectModel(HomePartsPfefabsModel.PartsName.PassiveDescriptionRoot, delegate(GameObject loadobj)
            {
                MonsterPanelDiscription = loadobj;
                loop = false;
            });



            while (loop)
            {
                yield return 0;
            }

            // A container per slot holds the description panel and takes the anchor's layer.
            ViewObj = new GameObject();                                           //オブジェクトの生成
            ViewObj.transform.localPosition = Vector3.zero;                     //位置の初期化
            HomePassiveDescriptionRootModel model = null;
            // If the load returned null, the slot's model stays null and ObjectViewRefresh skips
            // it.
            if (MonsterPanelDiscription != null)
            {
                model = MonsterPanelDiscription.GetComponent<HomePassiveDescriptionRootModel>();
                MonsterPanelDiscription.transform.parent = ViewObj.transform;
                MonsterPanelDiscription.transform.localPosition = Vector3.zero;
                MonsterPanelDiscription.transform.localScale = Vector3.one;
            }
            ViewObj.transform.parent = AnchorList[count].transform;                //アンカーの情報を親に設定
            ViewObj.transform.localScale = Vector3.one;                         //大きさの初期化
            ViewObj.transform.localPosition = Vector3.zero;                     //位置の初期化

            //層の設定
            ViewObj.ChangeLayer(AnchorList[count].layer);
            // No transition model is added, so these slots carry no tap arguments.
            ViewObject.Add(new VariableObjectStatus());
            ViewObject[ViewObject.Count - 1].VariableObject = ViewObj;
            ViewObject[ViewObject.Count - 1].PassiveDescModel = model;
        }

        Finish();                   //呼び出し元に通知
    }

    //----------------------------------------------------------------
    /// <summary>
    /// オブジェクトのモンスターサムネイルを生成する
    /// </summary>
    /// <returns></returns>
    private void CreateObjectThumbnail(int[] SkillIDs)
    {
        for (int count = 0; count < AnchorPositionList.Count; count++)                                   //アンカー数分ループ
        {
            if (AnchorPositionList[count].GetActive == true)                                     //アンカーが見える？
            {
                //アンカーポジション情報を基に変更するオブジェクトを選定する
                int Anchor = AnchorPositionList[count].AnchorID;             //アンカーポジションを示すIDで設定
                VariableObjectStatus _viewObject = ViewObject[Anchor];

                // Positions whose ID is -1 get no load or anchor change.
                if (SkillIDs[count] != -1)
                {
                    if (AnchorPositionList[count].ThumbnailLoadCoroutine == null && AnchorPositionList[count].SetObject == false)                 //見えない状態
                    {
                        // A load starts only when none is running and nothing is set yet. The
                        // stored handle keeps later passes from starting another.
                        AnchorPositionList[count].SetCoroutineData(CoroutineObject.StartCoroutine(ThumbnailLoadCoroutine_PassiveSkill2(AnchorPositionList[count], _viewObject, SkillIDs[count])));           //情報があれば読み込みを行う
                    }
                    else if (AnchorPositionList[count].ThumbnailLoadCoroutine == null && AnchorPositionList[count].ChengeAnchorFlg == true)                //アンカー情報　変更
                    {
                        // A completed slot whose anchor moved passes the change to the anchor on
                        // the view's frame model.
                        AnchorPositionList[count].AnchorChenge(_viewObject.MonsterFrameModel.MonsterAnchor);
                    }
                }

            }


        }
    }

    /// <summary>
    /// オブジェクトのリストビューを更新する
    /// </summary>
    /// <returns></returns>
    private void ObjectViewRefresh(int[] SkillIDs)
    {
        for (int count = 0; count < AnchorPositionList.Count; count++)                                         //アンカー数分ループ
        {
            if (AnchorPositionList[count].GetActive == true)
            {
                int Anchor = AnchorPositionList[count].AnchorID;             //アンカーポジションを示すIDで設定
                if (Anchor != -1)                                                                           //アンカー情報が不正ではないか？
                {
                    // The skill data is looked up again on every pass for each visible position.
                    PlayerPassiveSkillParam skill = AbstractManager<PlayerPassiveSkillManager>.GetInstance().FindPassiveSkillData(SkillIDs[count]);
                    HomePassiveDescriptionRootModel descModel = ViewObject[Anchor].PassiveDescModel;
                    if (descModel != null)
                    {
                        // FixingObject is shown only on the first slot, position 0.
                        if(count == 0)
                        {
                            descModel.FixingObject.SetActive(true);
                        }
                        else
                        {
                            descModel.FixingObject.SetActive(false);
                        }
                        for (int count2 = 0; count2 < descModel.SlotName.Length; count2++)
                        {
                            // Slot numbers are 1-based, so position 0 reads slot 1 and position 2
                            // reads slot 3.
                            descModel.SlotName[count2].text = "スロット" + (count+1).ToString();
                        }

                        for (int count2 = 0; count2 < descModel.SkillName.Length; count2++)
                        {
                            descModel.SkillName[count2].text = skill.name;
                        }

                        for (int count2 = 0; count2 < descModel.DescriptionText.Length; count2++)
                        {
                            descModel.DescriptionText[count2].text = skill.desc;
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
    public override void ActiveUpdate(float minX = 0, float maxX = 1, float minY = 0, float maxY = 1)                //描画物アクティブ画定
    {
        // The base pass runs first, then the load and text passes work on the stored IDs.
        base.ActiveUpdate(minX, maxX, minY, maxY);

        CreateObjectThumbnail(SkillIDs);
        ObjectViewRefresh(SkillIDs);
    }
}
