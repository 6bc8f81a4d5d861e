/*
 * Shows the currently selected friend's profile in every registered view. It writes ID, name and
 * rank, sets the friend or non-friend badge, and shows a delete button only when a friend slot is
 * selected. Then it builds a monster thumbnail in each view's icon anchor, one view at a time.
 * Finish runs after the last thumbnail coroutine has called back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HomeFriendDataViewController : HomeViewControllerBase
{
    Coroutine CreateCoroutineData;
    
    List<HomeFriendDataViewModel> ViewModels;

    public HomeFriendDataViewController(PlayerInfoManager.UIStatusParameter type, MonoBehaviour CoroutineObj)
        : base(type, CoroutineObj)
    {
        ViewModels = new List<HomeFriendDataViewModel>();
    }

    public override void AddModel(HomeInnerUIStatusValueModel m)
    {
        base.AddModel(m);
        var model = m.ValueObject.GetComponent<HomeFriendDataViewModel>();
        ViewModels.Add(model);
    }

    public override void ViewUpdate(bool GraphicReflesh, Handler Finish)
    {
        base.ViewUpdate(GraphicReflesh, null);
        CoroutineObject.StartCoroutine(ViewUpdateCoroutine(GraphicReflesh, Finish));
    }

    private IEnumerator ViewUpdateCoroutine(bool GraphicReflesh, Handler Finish)
    {
        FriendHelperStatusModel model = AbstractManager<FriendHelperManager>.GetInstance().GetSelectFriendStatus();
        // A SelectFriendNum of -1 means no slot is selected, so the delete button is hidden.
        bool DeleteButton = AbstractManager<FriendHelperManager>.GetInstance().SelectFriendNum != -1;
        
        // These defaults are shown when there is no selected status: ID "0", empty name, rank 0,
        // and graphic and attribute 0.
        string UserID = "0";
        /// なまえ
        string Name = string.Empty;
        /// ランク
        int Rank = 0;
        /// フレンド状態
        string State = string.Empty;
        /// フレンド状態
        bool FriendFlg = false;
        /// お気に入り
        bool Favo = false;
        /// モンスター画像
        int MonsterGraphicID = 0;
        /// 属性ｆ
        int Attribute = 0;
        int FriendNum = 0;

        if (model != null)
        {
            UserID = model.OpenUserID;
            Name = model.Name;
            Rank = model.UserRank;
            State = model.GetFriendType();
            // The badge is chosen by the FriendFlg of the status info, not by the state text.
            FriendFlg = model.GetInfo().FriendFlg;
            Favo = model.Favorite;
            // If the main unit is not defined, MonsterGraphicID and Attribute stay 0.
            df_MonsterStatus mons = AbstractManager<MonsterDefineManager>.GetInstance().GetMonsterStatus(model.MainUnitMasterID);
            if (mons != null)
            {
                MonsterGraphicID = mons.GraphicID;
                Attribute = mons.Attribute;
            }
            FriendNum = model.UserNumber;
        }

        for (int n = 0; n < ViewModels.Count; n++)
        {
            for (int j = 0; j < ViewModels[n].UserIDText.Length; j++)
            {
                ViewModels[n].UserIDText[j].text = UserID;
            }

            for (int j = 0; j < ViewModels[n].UserName.Length; j++)
            {
                ViewModels[n].UserName[j].text = Name;
            }

            for (int j = 0; j < ViewModels[n].RankText.Length; j++)
            {
                ViewModels[n].RankText[j].text = Rank.ToString();
            }

            // The two badges are set to opposite states, so exactly one is visible.
            ViewModels[n].FriendState_F.SetActive(FriendFlg);
            ViewModels[n].FriendState_A.SetActive(!FriendFlg);

            ViewModels[n].FriendDeleteButton.SetActive(DeleteButton);
        }

        // Each view's thumbnail must finish before the next begins, because the loop waits on its
        // own flag.
        for (int i = 0; i < ViewModels.Count; i++)
        {
            bool loop = true;
            SetCreateObject(MonsterGraphicID, Attribute, FriendNum, ViewModels[i].FriendIconAnchor, GraphicReflesh, () => { loop = false; });
            while (loop)
            {
                yield return 0;
            }
        }
        Finish();
    }

    /// <summary>
    /// Runs the thumbnail build on CoroutineObject and calls Finish when it ends.
    /// </summary>
    public void SetCreateObject(int ID, int Attribute, int FriendNum, GameObject Anchors, bool GraphicReflesh, Handler Finish)
    {
        CoroutineObject.StartCoroutine(CreateObject_ThumbNail(ID, Attribute, FriendNum, Anchors, GraphicReflesh, Finish));
    }

    /// サムネイル作る
    private IEnumerator CreateObject_ThumbNail(int ID, int Attribute, int FriendNum, GameObject Anchor, bool GraphicReflesh, Handler Finish)
    {
        // ロード
        GameObject obj1 = null;
        GameObject obj2 = null;
        bool loop1 = true;
        bool loop2 = false;
        // When GraphicReflesh is false no graphics are loaded and Finish is called straight away.
        if (GraphicReflesh)
        {
            AbstractManager<MonsterFactory>.GetInstance().CreateThumbnail(ID, null, (a) => { obj1 = a; loop1 = false; });
            while (loop1)
            {
                yield return 0;
            }
            loop2 = true;
            // The frame load clears loop2 on both success and failure, so the coroutine cannot
            // hang. A failed load leaves obj2 null.
            AbstractManager<MonsterFactory>.GetInstance().CreatePlayerFrame(true, (a) => { obj2 = a; loop2 = false; }, () => { loop2 = false; });
            while (loop2)
            {
                yield return 0;
            }
            // Nothing is added when the thumbnail failed to load. Finish is still called.
            if (obj1 != null)
            {
                GameObject addObj = new GameObject();
                addObj.transform.parent = Anchor.transform;
                addObj.transform.localPosition = Vector3.zero;
                addObj.transform.localScale = Vector3.one;
                addObj.layer = Anchor.layer;

                // 生成
                var addobj1 = GameObject.Instantiate(obj1) as GameObject;
                addobj1.transform.parent = addObj.transform;
                addobj1.transform.localPosition = Vector3.zero;
                addobj1.transform.localScale = Vector3.one;
                addobj1.layer = Anchor.layer;

                if (obj2 != null)
                {
                    var addobj2 = GameObject.Instantiate(obj2) as GameObject;
                    addobj2.transform.parent = addObj.transform;
                    addobj2.transform.localPosition = new Vector3(0, 0, 0);
                    addobj2.transform.localScale = Vector3.one;
                    addobj2.ChangeLayer(Anchor.layer);

                    // レアとエレメントセット
                    PlayerUnitAttackFrameModel elementModel = addobj2.GetComponent<PlayerUnitAttackFrameModel>();
                    // Attribute is used as an index into both name arrays and must be within their
                    // range. It is 0 when no monster was found.
                    elementModel.UnitDecoSprite.GetComponent<tk2dSprite>().SetSprite(elementModel.UnitDecoSpriteNames[Attribute]);
                    elementModel.UnitFrameSprite.GetComponent<tk2dSprite>().SetSprite(elementModel.UnitFrameSpriteNames[Attribute]);

                    // 差し替え
                    addobj1.transform.parent = elementModel.MonsterAnchor.transform;
                    addobj1.transform.localPosition = Vector3.zero;
                    addobj1.transform.localScale = Vector3.one;

                    // レアとエレメントあさつえい
                    addobj2.GetComponent<tk2dButton>().enabled = false;// 下ボタンを押したときのみ活性にする方定
                    addobj2.GetComponent<BoxCollider>().enabled = false;// 下ボタンを押したときのみ活性にする
                }

                // The holder is kept in ala. The loaded source objects are destroyed because only
                // the copies are needed.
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

}
