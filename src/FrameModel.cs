/*
 * Component with no methods that exposes inspector-assigned references for a unit frame: tk2d drop
 * buttons, frame and HP bar objects, an element sprite, tens and ones count sprites, sphere
 * colliders and a unit anchor. It also holds sprite and animation name lists and one integer touch
 * trigger value.
 */
using UnityEngine;

public class FrameModel : MonoBehaviour
{
    public tk2dDropButton[] button;                 //ボタン

    public GameObject[] FrameObject;                //フレーム
    public string[] FrameGraphicName;               //フレーム画像名

    public GameObject HPBarRoot;                    //HpBarRoot
    public GameObject HPBarObject;                  //HpBar
    public string[] HPBarGraphicName;               //HpBar画像名

    public GameObject UnitElementObject;             //モンスター属性
    public string[] UnitElementName;                //モンスター属性画像名

    public GameObject CountRoot;                    //Count位置情報
    public GameObject Count10SpriteObject;          //カウント数(10の位)
    public GameObject Count01SpriteObject;          //カウント数(01の位)

    public SphereCollider[] MyCollider;

    public GameObject UnitAnchor;                   //モンスター

    public string[] FrameAnimationTrigerName;       //フレームアニメーション名
    public int TouchActionTriggerNum;               //指が触れたとき判別

}
