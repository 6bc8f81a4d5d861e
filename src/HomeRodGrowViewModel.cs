/*
 * Inspector references for a rod growth screen: current and evolved rod info blocks, material
 * slots, money texts, and objects for the touch and release effects.
 */
using System;
using UnityEngine;

public class HomeRodGrowViewModel : MonoBehaviour
{
    [Tooltip("現在の武器情報")]
    public HomeRodList2InfoModel NowRodInfo;

    [Tooltip("進化後の武器情報")]
    public HomeRodList2InfoModel EvolRodInfo;

    [Tooltip("必要素材一覧")]
    public HomeRodGrowViewMaterialInfo[] MaterialAnchor;

    [Tooltip("配置料")]
    public tk2dTextMesh[] MoneyCount;

    [Tooltip("自分の魔石")]
    public tk2dTextMesh[] MyMoneyCount;

    [Tooltip("ボタンタッチ時エフェクト")]
    public GameObject ButtonOnEffect;

    [Tooltip("ボタンホールド離し時エフェクト")]
    public GameObject ButtonOffEffect;
}

/// <summary>
/// Marked Serializable so each MaterialAnchor element shows its anchor and count text as nested
/// fields in the inspector.
/// </summary>
[Serializable]
public class HomeRodGrowViewMaterialInfo
{
    public GameObject Anchor;
    public tk2dTextMesh CountText;
}
