/*
 * Builds and drives one player monster's on-screen chip. The constructor hangs an attack frame, a
 * normal frame and a thumbnail under a new root placed at an anchor, and AddBody later attaches
 * the battle sprite and caches the two materials that every glow animation tints. SetActive swaps
 * the two frames at the bright midpoint of a brighten-then-fade coroutine run on the root's
 * PlayerMonsterController, while the Flush methods run the same coroutine only as a highlight. A
 * flush requested while a frame swap is running is skipped and its callback fires at once. AddBody
 * must run before any glow, because ChengeColor writes to the materials it caches. Taps on the
 * normal frame's button reach ButtonDownHandler as UnitID.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// モンスター情報格納クラス
/// </summary>
public class StageMonsterInfo
{
    /// <summary>
    /// 押した時送るのに必要
    /// </summary>
    public int UnitID
    {
        get;
        private set;
    }
    /// <summary>
    /// Created by the constructor under the anchor; it carries the PlayerMonsterController that
    /// runs every coroutine here and is the parent of both frames.
    /// </summary>
    public GameObject MonsterObjectRoot;
    /// <summary>
    /// ミニキャラ
    /// </summary>
    public GameObject MonsterThumbnail
    {
        get;
        private set; 
    }
    /// <summary>
    /// バトル用キャラ
    /// </summary>
    public GameObject MonsterBody
    {
        get;
        private set; 
    }
    /// <summary>
    /// Sprite of the battle body whose scale AddBody sets; null until AddBody runs.
    /// </summary>
    private tk2dSprite BodySprite;
    /// <summary>
    /// アタック時のフレーム
    /// </summary>
    public GameObject MonsterFrame_Attack
    {
        get;
        private set;
    }
    /// <summary>
    /// 待機時のフレーム
    /// </summary>
    public GameObject MonsterFrame_Normal
    {
        get;
        private set; 
    }
    private tk2dButton Button;
    /// <summary>
    /// 今ボタンがタップなどで飛んでないか
    /// </summary>
    private bool AttackMode;
    /// <summary>
    /// 押した時反応する
    /// </summary>
    public HandlerINT ButtonDownHandler;
    /// <summary>
    /// 現在の位置
    /// </summary>
    public Vector3 NowPosition
    {
        get;
        private set; 
    }
    /// <summary>
    /// メインのステータス
    /// </summary>
    public MonsterStatusInfo MainInfo
    {
        get;
        private set;
    }
    /// <summary>
    /// サブのステータス
    /// </summary>
    public MonsterStatusInfo SubInfo
    {
        get;
        private set;
    }
    /// <summary>
    /// Component on MonsterObjectRoot; it hosts all coroutines started here and plays the wait and
    /// jump motions.
    /// </summary>
    private PlayerMonsterController controller;
    /// <summary>
    /// モンスターカラーを変えるコルーチン
    /// </summary>
    private Coroutine ColorCoroutine;
    /// <summary>
    /// Running highlight coroutine, kept apart from ColorCoroutine so a new flush can stop the
    /// previous one through StopFlush. It is not reset when the highlight ends, so a later
    /// StopFlush may stop an already finished coroutine; FlushFinish is null by then, so no
    /// callback runs twice.
    /// </summary>
    private Coroutine FlushCoroutine;
    /// <summary>
    /// Callback of the flush in progress. The flush's end delegate and StopFlush both clear it, and
    /// only one of them can run for a given flush, so each caller's Finish runs once.
    /// </summary>
    private Handler FlushFinish;
    /// <summary>
    /// Body material tinted by ChengeColor; null until AddBody.
    /// </summary>
    private Material m1;
    /// <summary>
    /// Thumbnail material tinted together with the body material.
    /// </summary>
    private Material m2;
    public StageMonsterInfo(GameObject Thumbnail,GameObject Frame_a,GameObject Frame_n,GameObject Anchor,MonsterStatusInfo mainInfo,MonsterStatusInfo subInfo,int ID)
    {
        //基盤作成
        MonsterObjectRoot=new GameObject();
        // Coroutines started on this controller stop when its GameObject is destroyed or
        // deactivated, so they live only as long as the root.
        controller = MonsterObjectRoot.AddComponent<PlayerMonsterController>();
        MonsterObjectRoot.transform.parent = Anchor.transform;
        MonsterObjectRoot.transform.localPosition = Vector3.zero;
        MonsterObjectRoot.transform.localScale = new Vector3(1f, 1f, 1f);
        // The root takes the anchor's layer so the same camera renders it and the frames that are
        // moved onto it below.
        MonsterObjectRoot.ChangeLayer(Anchor.layer);

        UnitID = ID;
        //深度をいじる
        Vector3 pos = Frame_a.transform.position;
        // Both frames get PlayerMonsterDepth as their world z before they are reparented.
        // SetPosition later changes only x and y, so this depth is kept.
        pos.z = AbstractManager<DepthManager>.GetInstance().PlayerMonsterDepth;
        Frame_a.transform.position = pos;
        pos = Frame_n.transform.position;
        pos.z = AbstractManager<DepthManager>.GetInstance().PlayerMonsterDepth;
        Frame_n.transform.position = pos;

        MonsterFrame_Attack = Frame_a;
        MonsterFrame_Normal = Frame_n;
        Button = MonsterFrame_Normal.GetComponent<tk2dButton>();
        // Only the normal frame's button is subscribed here; the attack frame's button gets no
        // handler in this class.
        Button.ButtonDownEvent += ButtonDownEvent;

        MonsterThumbnail = Thumbnail;
        //引数を格納する
        MonsterFrame_Attack.transform.parent = MonsterObjectRoot.transform;
        MonsterFrame_Attack.transform.localScale = Vector3.one;
        MonsterFrame_Attack.ChangeLayer(Anchor.layer);
        // The thumbnail goes under the attack frame's MonsterAnchor; a local z of -0.01 puts it
        // just off the frame's plane.
        MonsterThumbnail.transform.parent = MonsterFrame_Attack.GetComponent<PlayerUnitAttackFrameModel>().MonsterAnchor.transform;
        MonsterThumbnail.ChangeLayer(Anchor.layer);
        MonsterThumbnail.transform.localPosition = new Vector3(0, 0, -0.01f);
        MonsterThumbnail.transform.localScale = Vector3.one;
        MonsterFrame_Normal.transform.parent = MonsterObjectRoot.transform;
        MonsterFrame_Normal.transform.localScale = Vector3.one;
        MonsterFrame_Normal.ChangeLayer(Anchor.layer);
        // The chip starts in the attack state with the attack frame shown, so the first
        // SetActive(true) is the call that brings the normal frame up.
        AttackMode = true;
        MonsterFrame_Attack.SetActive(true);
        MonsterFrame_Normal.SetActive(false);

        this.MainInfo = mainInfo;
        this.SubInfo = subInfo;
    }
    /// <summary>
    /// シャドー
    /// </summary>
    public void ShadowFilterOn()
    {
        controller.ShadowFilterOn();
    }
    public void ShadowFilterOff()
    {
        controller.ShadowFilterOff();
    }
    /// <summary>
    /// キャラクター追加
    /// </summary>
    public void AddBody(GameObject Body)
    {
        MonsterBody = Body;
        // The body sits under the normal frame's anchor and copies that frame's layer, which the
        // constructor already set to the anchor's layer.
        MonsterBody.transform.parent = MonsterFrame_Normal.GetComponent<PlayerUnitFrameModel>().MonsterAnchor.transform;
        MonsterBody.layer = MonsterFrame_Normal.layer;
        MonsterBody.transform.localPosition = new Vector3(0, 0, -0.01f);

        BodySprite = MonsterBody.GetComponent<tk2dSprite>();
        // Only x and y are scaled, by the shared PlayerMiniGraphicSize; z stays 1.
        BodySprite.scale = new Vector3(GameDefineManager.GetInstance().PlayerMiniGraphicSize, GameDefineManager.GetInstance().PlayerMiniGraphicSize, 1f);

        // Reading Renderer.materials gives this renderer its own material instances, so tinting
        // one chip does not change others that share the material.
        m1 = MonsterBody.GetComponent<MeshRenderer>().materials[0];
        m2 = MonsterThumbnail.GetComponent<MeshRenderer>().materials[0];
    }
    /// <summary>
    /// 色を変える
    /// </summary>
    private void ChengeColor(float c)
    {
        // Writes c to the RGB of the shader's _addColor with alpha 0 on body and thumbnail
        // together. c comes from the glow coroutine in the range 0 to 1, and 0 is the value it
        // always ends on.
        m1.SetColor("_addColor", new Color(c, c, c, 0f));
        m2.SetColor("_addColor", new Color(c, c, c, 0f));
    }
    /// <summary>
    /// 位置指定
    /// </summary>
    public void SetPosition(Vector3 pos)
    {
        // Each frame keeps its own z, so the depth set in the constructor or by SetAttackPositionZ
        // survives a move.
        MonsterFrame_Attack.transform.position = new Vector3(pos.x, pos.y, MonsterFrame_Attack.transform.position.z);
        MonsterFrame_Normal.transform.position = new Vector3(pos.x, pos.y, MonsterFrame_Normal.transform.position.z);
        // NowPosition reports the normal frame's z, not the attack frame's.
        NowPosition = new Vector3(pos.x, pos.y, MonsterFrame_Normal.transform.position.z);
    }
    /// <summary>
    /// アタック時のZ位置指定
    /// </summary>
    public void SetAttackPositionZ(float z)
    {
        Vector3 pos = MonsterFrame_Attack.transform.position;
        // Changes only the attack frame. SetPosition later keeps this z.
        MonsterFrame_Attack.transform.position = new Vector3(pos.x, pos.y, z);
    }
    /// <summary>
    /// モンスターチップステータスを起こす 
    /// </summary>
    /// <param name="Normal">trueなら戻す</param>
    public bool SetActive(bool Normal)
    {
        //でかい状態を戻す
        if (AttackMode == !Normal)
        {
            // Returns false when the chip is already in the requested state or heading to it.
            // Example: Normal=true while AttackMode is false gives false == false, so nothing
            // starts. AttackMode flips as soon as an animation starts, so a repeated call during
            // an animation is judged against the target state.
            return false;
        }
        if (ColorCoroutine!=null)
        {
            // Stopping the old swap also drops its midpoint delegate, so the frames stay as they
            // are until the new animation reaches its own midpoint.
            controller.StopCoroutine(ColorCoroutine);
        }
        if (Normal)
        {
            //戻すとき
            AttackMode = false;
            // The frames change only at the peak brightness, after the first 12 scaled steps, so
            // the white flash hides the swap.
            ColorCoroutine = controller.StartCoroutine(MonsterColorChengeCoroutine(12, 12, delegate()
            {
                
                MonsterFrame_Normal.SetActive(true);
                MonsterFrame_Attack.SetActive(false);
                // The wait motion starts only on the way back to the normal frame.
                controller.StartMonsterWaitMotion();
            }));
        
        }
        else
        {
            AttackMode = true;
            ColorCoroutine = controller.StartCoroutine(MonsterColorChengeCoroutine(12, 12, delegate()
            {
                MonsterFrame_Attack.SetActive(true);
                MonsterFrame_Normal.SetActive(false);
            }));
            
        }
        return true;
    }
    /// <summary>
    /// モンスターチップを光らせるアニメーション
    /// </summary>
    /// <returns>コルーチン</returns>
    private IEnumerator MonsterColorChengeCoroutine(float FirstTime,float SecondFrame,Handler MidleFinish,Handler Finish=null)
    {
        // FirstTime is a step count, not seconds. Example with FirstTime 12 and a frame-rate scale
        // of 1: i runs 1..12 and the tint goes 1/12..1.0. With a scale of 2, i runs 1,3,..,11, so
        // the peak is 11/12 after six frames. FirstTime 1 reaches full brightness on the first
        // frame.
        float addcolor = 1 / FirstTime;
        float NowColor = 0;
        // i advances by the world frame-rate scale each frame, so a faster scale takes fewer
        // frames; the loop needs a positive scale to end.
        for (float i = 1; i <= FirstTime; i += AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale())
        {
            NowColor = addcolor * i;
            ChengeColor(NowColor);
            yield return 0;
        }
        // Midpoint callback at peak brightness; SetActive swaps frames here and the Flush methods
        // pass an empty delegate.
        MidleFinish();
        addcolor = 1 / SecondFrame;
        // The fade runs from SecondFrame down while i is above 0. Example: SecondFrame 15 at scale
        // 1 gives 1.0, 14/15, .., 1/15.
        for (float i = SecondFrame; i > 0; i -=  AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale())
        {
            NowColor = addcolor * i;
            ChengeColor(NowColor);
            yield return 0;
        }
        // The loop stops above 0, so this final call is what removes the tint completely.
        ChengeColor(0);
        // Cleared when the coroutine ends normally, also when it ran as a flush.
        ColorCoroutine = null;
        if (Finish != null)
        {
            Finish();
        }
    }
    /// <summary>
    /// モンスターをひかるやつ
    /// </summary>
    /// <param name="Finish"></param>
    public void FlushAnimation(Handler Finish)
    {
        // While a frame swap is running, the flush is not started and Finish is called at once,
        // synchronously.
        if (ColorCoroutine!=null)
        {
            Finish();
            return;
        }
        if (FlushCoroutine!=null)
        {
            // Stopping the previous flush first runs its pending callback, so an interrupted
            // caller still gets its Finish.
            StopFlush();
        }
        FlushFinish = Finish;
        // Same 12/12 glow as a frame swap, but with an empty midpoint, so only the tint changes.
        FlushCoroutine = controller.StartCoroutine(MonsterColorChengeCoroutine(12, 12, delegate()
        {
        }, delegate()
        {
            FlushFinish = null;
            Finish();
        }));
    }
    /// <summary>
    /// もんすたーをひかるやつ
    /// </summary>
    public void FlushOneFrameAnimation(Handler Finish)
    {
        if (ColorCoroutine != null)
        {
            Finish();
            return;
        }
        if (FlushCoroutine != null)
        {
            StopFlush();
        }
        FlushFinish = Finish;
        // The first step is 1, so the chip turns fully bright on the first frame and then fades
        // over 15 steps.
        FlushCoroutine = controller.StartCoroutine(MonsterColorChengeCoroutine(1, 15, delegate()
        {
        }, delegate()
        {
            FlushFinish = null;
            Finish();
        }));
    }
    /// <summary>
    /// もんすたーをひかるやつジャンプ
    /// </summary>
    /// <param name="Finish"></param>
    public void FlushJumpAnimation(Handler Finish)
    {
        if (ColorCoroutine != null)
        {
            Finish();
            return;
        }
        if (FlushCoroutine != null)
        {
            StopFlush();
        }
        // The jump motion starts before the flash and runs alongside it.
        controller.StartMonsterJumpMotion();
        FlushFinish = Finish;
        FlushCoroutine = controller.StartCoroutine(MonsterColorChengeCoroutine(1, 15, delegate()
        {
        }, delegate()
        {
            FlushFinish = null;
            Finish();
        }));
    }
    public void JumpAnimation()
    {
        controller.StartMonsterJumpMotion();
    }
    /// <summary>
    /// 光らせ中のアニメーションを止め、待っている終了処理を呼ぶ
    /// </summary>
    private void StopFlush()
    {
        // The field is cleared before the saved callback runs, so if that callback starts a new
        // flush, its FlushFinish is not wiped afterwards.
        controller.StopCoroutine(FlushCoroutine);
        Handler prev = FlushFinish;
        FlushFinish = null;
        if (prev != null)
        {
            prev();
        }
    }
    /// <summary>
    /// ボタンを押したときイベント
    /// </summary>
    private void ButtonDownEvent(tk2dButton button)
    {
        // ButtonDownHandler must be set before the first tap; it receives the UnitID given to the
        // constructor.
        ButtonDownHandler(this.UnitID);
    }
    /// <summary>
    /// ぶっ壊す
    /// </summary>
    public void Destroy()
    {
        // References are nulled here; the Object.Destroy calls below take effect at the end of the
        // frame.
        controller = null;
        m1 = null;
        m2 = null;
        BodySprite = null;
        Object.Destroy(MonsterThumbnail);
        Object.Destroy(MonsterBody);
        Object.Destroy(MonsterFrame_Attack);
        Object.Destroy(MonsterFrame_Normal);
    }
}
