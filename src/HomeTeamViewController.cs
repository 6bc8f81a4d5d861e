/*
 * Builds and refreshes the thumbnail slots of a party view, where each anchor gets a frame with a
 * child sprite and a sub icon, kept in Models in anchor order. CreateThubnailDummy first tears
 * down earlier slots through Destroy. It then creates the parts one slot at a time, yielding each
 * frame until the factory callbacks arrive, and shows a dummy thumbnail. SetThumbnailData expects
 * that build to have finished: it walks the same slot order, recolours frames by attribute, loads
 * real thumbnails in parallel and calls Finish once every slot is done.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ホームのパーティ画面のモンスターパーツ管理
/// </summary>
public class HomeTeamViewController : MonoBehaviour {
    /// <summary>
    /// One entry per anchor, filled by CreateThubnailDummyCoroutine; index i here is the same slot
    /// index used by SetThumbnailData and SetSelectThumbnailNum.
    /// </summary>
    private List<TeamViewMonsterModel> Models;

    public class TeamViewMonsterModel
    {
        public GameObject Anchor = null;                    //パーティ内モンスター用アンカー
        public tk2dSprite ThumbnailSprite = null;           //モンスターサムネイル
        public PlayerUnitAttackFrameModel Frame = null;     //モンスターフレーム
        public HomeUnitBoxPartsModel SubIcon = null;        //サブアイコン
    }

    void Awake()
    {
        // Destroy returns early while this list is still null, so it must exist before any build
        // or teardown.
        Models = new List<TeamViewMonsterModel>();
    }

    /// <summary>
    /// モンスターパーツオブジェクト生成
    /// </summary>
    /// <param name="Anchors"></param>
    /// <param name="u_info"></param>
    /// <param name="Finish"></param>
    public void CreateThubnailDummy(GameObject[] Anchors,UnitMonsterStatusInfo[] u_info, Handler Finish)
    {
        // Clears parts from an earlier build so Models holds only the new slots; Finish is called
        // once the coroutine has filled every anchor.
        Destroy();
        StartCoroutine(CreateThubnailDummyCoroutine(Anchors, u_info, Finish));
    }
    private IEnumerator CreateThubnailDummyCoroutine(GameObject[] Anchors,UnitMonsterStatusInfo[] u_info, Handler Finish)
    {
        // Slots 0-4 read the Main status of u_info[i] and later slots the Sub status of u_info[i -
        // 5], so anchor 7 shows u_info[2].Sub; u_info needs an entry for every such index.
        for (int i = 0; i < Anchors.Length; i++)
        {
            BoxMonsterStatusInfo status;

            //メインとサブに分けて処理が行われる
            if (i < 5) status = u_info[i].Main;
            else status = u_info[i - 5].Sub;

            // Empty slots still get a frame and sub icon built; only their anchor is hidden.
            if (status.MonsterStatus != null) Anchors[i].SetActive(true);
            else Anchors[i].SetActive(false);

            TeamViewMonsterModel Model = new TeamViewMonsterModel();

            //ダミーサムネイル用モデル取得
            MonsterThumbnailGraphicModel DummyModel = AbstractManager<MonsterFactory>.GetInstance().GetDummyThumbnailModel();

            //フレーム生成
            bool loop = true;
            // loop is cleared by either the success or the failure callback, and the coroutine
            // yields one frame at a time until then; Frame stays null on failure.
            GameObject Frame = null;
            AbstractManager<MonsterFactory>.GetInstance().CreatePlayerFrame(true,
                new HandlerObject((obj) => { Frame = obj; loop = false; }),
                new Handler(() => { loop = false; }));
            while (loop) yield return 0;
            Model.Anchor = Anchors[i];
            //フレーム初期化
            if (Frame != null)
            {
                Model.Frame = Frame.GetComponent<PlayerUnitAttackFrameModel>();
                // The frame is only displayed here, so its button and collider are switched off.
                Frame.GetComponent<tk2dButton>().enabled = false;
                Frame.GetComponent<BoxCollider>().enabled = false;
                Model.Frame.transform.parent = Anchors[i].transform;
                Model.Frame.transform.localScale = Vector3.one;
                Model.Frame.transform.localPosition = Vector3.zero;

                //サムネイル用オブジェクト描画
                GameObject Obj = new GameObject();
                Obj.transform.parent = Model.Frame.MonsterAnchor.transform;
                Obj.transform.localScale = Vector3.one;
                Obj.transform.localPosition = Vector3.zero;
                Obj.ChangeLayer(Model.Frame.MonsterAnchor.layer);

                //ダミーサムネイルを描画しておく
                Model.ThumbnailSprite = Obj.AddComponent<tk2dSprite>();
                Model.ThumbnailSprite.SetSprite(DummyModel.Collection, DummyModel.ThumbnailGraphicName);
            }

            //サブアイコンパーツ生成
            loop = true;
            GameObject SubIcon = null;
            // Only a success callback is passed, so this wait ends when the factory reports the
            // created object.
            AbstractManager<HomeFactory>.GetInstance().CreatePartsObjectModel(HomePartsPfefabsModel.PartsName.UnitSaleParts,
                new HandlerObject((obj) => { SubIcon = obj; loop = false; }));
            while (loop) yield return 0;
            //サブアイコン初期化
            if (SubIcon != null)
            {
                if (Model.Frame != null) SubIcon.transform.parent = Model.Frame.MonsterAnchor.transform;
                else SubIcon.transform.parent = Anchors[i].transform;
                SubIcon.transform.localScale = Vector3.one;
                SubIcon.transform.localPosition = Vector3.zero;
                Model.SubIcon = SubIcon.GetComponent<HomeUnitBoxPartsModel>();
                // Level and favourite markers of the box part are hidden in this view.
                Model.SubIcon.LevelObject.SetActive(false);
                Model.SubIcon.FavoriteIcon.SetActive(false);
            }
            // The model is added even when frame or sub icon creation failed, keeping Models
            // indexes aligned with the anchors.
            Models.Add(Model);
        }
        Finish();
    }

    public void SetSelectThumbnailNum(int Num)
    {
        // Out-of-range numbers, including calls before any slots exist, change nothing; otherwise
        // every flash effect is switched off first so exactly one stays on.
        if (0 <= Num && Num < Models.Count)
        {
            for (int i = 0; i < Models.Count; i++) Models[i].SubIcon.SelectFlashEffect.SetActive(false);
            Models[Num].SubIcon.SelectFlashEffect.SetActive(true);
        }
    }

    /// <summary>
    /// サムネイルデータの再描画
    /// </summary>
    /// <param name="u_info"></param>
    /// <param name="Finish"></param>
    public void SetThumbnailData(UnitMonsterStatusInfo[] u_info, Handler Finish)
    {
        StartCoroutine(SetThumbnailDataCoroutine(u_info,Finish));   
    }
    private IEnumerator SetThumbnailDataCoroutine(UnitMonsterStatusInfo[] u_info, Handler Finish)
    {
        //サムネイル用モデル取得
        MonsterThumbnailGraphicModel DummyModel = AbstractManager<MonsterFactory>.GetInstance().GetDummyThumbnailModel();

        //パーティ内のモンスター情報のみ取り出しておく
        List<int> IDs = new List<int>();
        // Both lists are indexed like Models, using the same Main/Sub split as the build
        // coroutine.
        List<int> Attributes = new List<int>();
        for (int i = 0; i < Models.Count; i++)
        {
            BoxMonsterStatusInfo status;

            //メインとサブに分けて処理が行われる
            if (i < 5) status = u_info[i].Main;
            else status = u_info[i - 5].Sub;

            //存在しない場合は-1を入れる（受け側で判別を行う）
            if (status.MonsterStatus != null)
            {
                IDs.Add(status.MonsterStatus.baseStatus.GraphicID);
                Attributes.Add(status.MonsterStatus.baseStatus.Attribute);
            }
            else
            {
                IDs.Add(-1);
                Attributes.Add(-1);
            }
        }

        //フレーム描画
        for (int i = 0; i < Models.Count; i++)
        {
            // The attribute value is used directly as an index into the frame's deco and frame
            // sprite name arrays.
            if (Attributes[i] != -1 && Models[i].Frame != null)
            {
                Models[i].Frame.UnitDecoSprite.GetComponent<tk2dSprite>().SetSprite(
                    Models[i].Frame.UnitDecoSpriteNames[Attributes[i]]);
                Models[i].Frame.UnitFrameSprite.GetComponent<tk2dSprite>().SetSprite(
                    Models[i].Frame.UnitFrameSpriteNames[Attributes[i]]);
            }
        }

        // Counts slots still loading; each slot lowers it once, either right away when empty or
        // without a frame, or when its thumbnail finishes.
        int Count = Models.Count;
        for (int i = 0; i < Models.Count; i++)
        {
            //モンスター画像の描画
            if (IDs[i] != -1 && Models[i].Frame != null)
            {
                // Re-shows a slot that may have been hidden at build time or by an earlier
                // refresh, and resets it to the dummy until the real thumbnail arrives.
                Models[i].Anchor.SetActive(true);
                //ダミー描画をモンスターパーツレイヤーで行っておく
                Models[i].ThumbnailSprite.SetSprite(DummyModel.Collection, DummyModel.ThumbnailGraphicName);
                int ID = IDs[i];    //クロージャ回避用
                // Thumbnails load concurrently; each one's callback lowers Count when done.
                StartCoroutine(CreateThumbnail(Models[i],ID,
                    new Handler(()=> { Count--; })));
            }
            else
            {
                Count--;
                // A slot with a monster but no frame is hidden as well.
                Models[i].Anchor.SetActive(false);
            }
        }
        while (Count > 0) yield return 0;
        // Reached only after every started thumbnail coroutine has reported back.
        Finish();
    }
    private IEnumerator CreateThumbnail(TeamViewMonsterModel model,int ID,Handler Finish)
    {
        bool loop = true;
        GameObject obj=null;
        // Passes null as the second argument and waits until the factory hands back a temporary
        // object.
        AbstractManager<MonsterFactory>.GetInstance().CreateThumbnail(ID,null,
            new HandlerObject((a) => { obj = a; loop = false; }));
        while (loop) yield return 0;

        if (obj != null)
        {
            var sprite = obj.GetComponent<tk2dSprite>();
            // Only the collection and sprite id are copied onto the slot's existing sprite; the
            // temporary object is then destroyed.
            model.ThumbnailSprite.SetSprite(sprite.Collection, sprite.spriteId);
            sprite = null;
            UnityEngine.Object.Destroy(obj);
        }
        // Called even when no object came back, so the counter in SetThumbnailDataCoroutine still
        // reaches zero.
        Finish();
    }
    /// <summary>
    /// Destroys each slot's sprite object, sub icon and frame, nulls the references and empties
    /// Models; does nothing if Awake has not yet created the list.
    /// </summary>
    public void Destroy() {
        if (Models == null) return;
        for (int i = 0; i < Models.Count; i++)
        {
            if (Models[i].ThumbnailSprite != null)
            {
                UnityEngine.Object.Destroy(Models[i].ThumbnailSprite.gameObject);
                Models[i].ThumbnailSprite = null;
            }
            if (Models[i].SubIcon != null)
            {
                UnityEngine.Object.Destroy(Models[i].SubIcon.gameObject);
                Models[i].SubIcon = null;
            }
            if (Models[i].Frame!=null)
            {
                UnityEngine.Object.Destroy(Models[i].Frame.gameObject);
                Models[i].Frame = null;
            }
        }
        Models.Clear();
    }
}
