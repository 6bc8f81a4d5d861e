/*
 * Holds one product plate's references: a bonus plate, a button, name, detail and price texts, and
 * a stone sprite with a list of sprite names.
 */
using UnityEngine;

/// <summary>
/// [ Level ]ショップの商品情報を保持するModel
/// 
/// 機能：
/// ・Modelのアタッチ
/// ・ビューに表示するオブジェクトの登録
/// 
/// </summary>
public class HomeStonePlateModel : MonoBehaviour
{
    public GameObject BonusPlate;
    public tk2dButton Button;
    public tk2dTextMesh ProductName;
    public tk2dTextMesh[] ProductDetail;
    public tk2dTextMesh PliceText;
    public tk2dSprite StoneSprite;
    public string[] SpriteNames;
}
