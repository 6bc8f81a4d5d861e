/*
 * Has the same fields as PlayerUnitFrameModel, plus a ShadowObject. These are the back, deco and
 * frame sprites with their name lists, a monster anchor, and three animation numbers with a list
 * of animation names.
 */
using UnityEngine;

public class PlayerUnitAttackFrameModel : MonoBehaviour
{
    public GameObject UnitBackSprite;
    public GameObject UnitDecoSprite;
    public string[] UnitDecoSpriteNames;

    public GameObject UnitFrameSprite;
    public string[] UnitFrameSpriteNames;

    public GameObject MonsterAnchor;

    public int FrameAnimationStopNum;
    public int FrameAnimationWaitNum;
    public int FrameAnimationJumpNum;
    public string[] FrameAnimationName;


    // 立ち絵用
    public GameObject ShadowObject;
}
