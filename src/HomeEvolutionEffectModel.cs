/*
 * Holds references for an evolution effect: before and after sprites, current and evolved star
 * sets, animators with one trigger name, an end trigger, name texts and an element model.
 */
using UnityEngine;

public class HomeEvolutionEffectModel : MonoBehaviour {
	
	public tk2dSprite EvolutionAfterSprite;
	public tk2dSprite EvolutionBeforeSprite;
	
	/// <summary>
	/// Each star field is an array, so one star level can cover several renderers.
	/// </summary>
	public MeshRenderer[] NowStar_1;
	public MeshRenderer[] NowStar_2;
	public MeshRenderer[] NowStar_3;
	public MeshRenderer[] NowStar_4;
	public MeshRenderer[] NowStar_5;
	public MeshRenderer[] NowStar_6;
	public MeshRenderer[] EvolStar_1;
	public MeshRenderer[] EvolStar_2;
	public MeshRenderer[] EvolStar_3;
	public MeshRenderer[] EvolStar_4;
	public MeshRenderer[] EvolStar_5;
	public MeshRenderer[] EvolStar_6;
	public Animator[] Animators;
	public string PlayTriggerName;
	public EffectTrigger EndTrigger;
	public tk2dTextMesh[] NowNames;
	public tk2dTextMesh[] EvolNames;
	public ElementChengeModel ElementModel;
}
