/*
 * Holds named depth values as public floats whose defaults Inspector settings on the component can
 * replace; nothing here reads them. Several names share a value, such as Enemy_PanelDepth and
 * Enemy_ExplosionPanelDepth at -15. Related pairs sit only 0.1 apart, such as -15 and -15.1 or -18
 * and -18.1, so changing one value may reorder it against its neighbour.
 */
using UnityEngine;

/// <summary>
/// 深度クラス.
/// </summary>
public class DepthManager : AbstractManager<DepthManager> 
{
	//深度.

	public float Enemy_PanelDepth = -15f;
	public float Enemy_ExplosionPanelDepth = -15f;
	public float Enemy_PanelWeakDepth = -15.1f;
	public float Enemy_GraphicDepth = -17f;
	public float Enemy_DamegeEffect_Unclean = -16f;
	public float Enemy_HP_SkillDepth = -18f;
	public float Enemy_AttriDepth = -18.1f;
	public float Enemy_NeedleDepth = -19f;
    public float Effect_DamegeSlashDepth = -31.5f;
	public float Effect_DamegeCountDepth = -36f;
    public float Effect_ComboCountDepth = -37f;
	public float Effect_DamegeElementDepth = -35f;
	public float Effect_ConnectAura = -10f;
	public float Effect_ConnectLine = -10.1f;
    public float Effect_DropTouchEffect = -26f;
	public float MITAMADropDepth = -11f;
	public float StageModel_WallPanelDepth = -14f;
	public float StageModel_BGHEXBoard = -8f;
	public float StageModel_FishBoxDepth = -21f;
    public float FishingUp_MITAMADrop = -30f;
    public float FishingDown_MITAMADrop = -10f;
    public float FishingDown_Enemy = -8f;//厳密には違うが背景に隠れる深度なのでまとめる

    //天動翔符用
    public float PlayerMonsterDepth = -24f;
    public float PlayerMonsterAttriSkillDepth = -25f;
    public float PlayerDamegeCountDepth = -40f;
    public float PlayerBombSkillEffectDepth = -25f;
    public float PlayerActiveEffectDepth = -25f;
    public float Enemy_PanelDepth_Dim = -11f;
}
