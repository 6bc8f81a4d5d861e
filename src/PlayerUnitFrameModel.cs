/*
 * Holds a unit frame's back, decoration and frame sprite objects with their sprite name lists, and
 * a monster anchor. It also has three integers alongside an animation name list. The class has no
 * methods and gives those integers no meaning of its own.
 */
using UnityEngine;

public class PlayerUnitFrameModel : MonoBehaviour
{
    // フレーム：飾り別名「楯」：背景
    public GameObject UnitBackSprite;

    // フレーム：飾り別名「ツノ」：装飾
    // モンスターごとに表示する装飾を変える場合
    public GameObject UnitDecoSprite;
    public string[] UnitDecoSpriteNames;

    // フレーム：飾り別名「丸」：枠
    public GameObject UnitFrameSprite;
    public string[] UnitFrameSpriteNames;

    // モンスター配置場所別名「楯」：建つところ
    public GameObject MonsterAnchor;

    // フレームアニメーション名
    public int FrameAnimationStopNum;
    public int FrameAnimationWaitNum;
    public int FrameAnimationJumpNum;
    public string[] FrameAnimationName;
}
