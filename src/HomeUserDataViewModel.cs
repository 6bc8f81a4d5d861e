/*
 * User data panel references: the OpenID, name, priestess point, bonds point, stone count and
 * total login texts, each held as a single text mesh rather than an array.
 */
using UnityEngine;

public class HomeUserDataViewModel : MonoBehaviour
{
    [Tooltip("自分のOpenID")]
    public tk2dTextMesh MyOpenID;

    [Tooltip("自分の名前")]
    public tk2dTextMesh MyName;

    [Tooltip("プリエステスポイント")]
    public tk2dTextMesh MyPriestessPointText;

    [Tooltip("ボンズポイント")]
    public tk2dTextMesh MyBondsPointText;

    [Tooltip("自分の所持Stone")]
    public tk2dTextMesh MyStoneText;

    [Tooltip("ログイン日数")]
    public tk2dTextMesh TotalLoginText;
}
