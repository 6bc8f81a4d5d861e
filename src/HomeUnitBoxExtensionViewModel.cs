/*
 * References for a unit box extension dialog: the flavor and box texts, the spend value texts and
 * a max warning text.
 */
using UnityEngine;

public class HomeUnitBoxExtensionViewModel : MonoBehaviour
{
    [Tooltip("補足テキスト")]
    public tk2dTextMesh FlavorText;

    [Tooltip("ユニットBox拡張テキスト")]
    public tk2dTextMesh UnitBoxText;

    [Tooltip("消費ストーン")]
    public tk2dTextMesh[] SpendValue;

    [Tooltip("上限警告")]
    public tk2dTextMesh MaxWarningText;
}
