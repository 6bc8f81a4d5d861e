/*
 * A Serializable plain class, not a component, that groups one rod's anchor, element model, skill
 * texts and its name, rank and power objects. HomeRodGrowViewModel and HomeRodList2ViewModel embed
 * it as inspector fields.
 */
using System;
using UnityEngine;

[Serializable]
public class HomeRodList2InfoModel
{
    [Tooltip("武器情報表示位置")]
    public GameObject Anchor;

    [Tooltip("武器属性情報")]
    public ElementChengeModel ElementModel;

    [Tooltip("スキル情報")]
    public GameObject SkillRoot;
    public tk2dTextMesh[] SkillName;
    public tk2dTextMesh[] Power;
    public tk2dTextMesh[] SkillDescription;

    [Tooltip("武器情報")]
    public GameObject RodRoot;
    public tk2dTextMesh[] RodName;
    public GameObject RodRankBaseObject;
    public GameObject RodRankObject;
    public tk2dTextMesh[] RodRank;
    public tk2dTextMesh[] RodPower;
}
