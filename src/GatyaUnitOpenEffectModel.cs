/*
 * Holds scene references for a unit-reveal effect: star renderer groups, name texts, unit and fish
 * sprites, animators with their trigger names, and effect and sound triggers. It has no methods;
 * the public fields are serialized and filled in the Unity inspector.
 */
using UnityEngine;

public class GatyaUnitOpenEffectModel : MonoBehaviour {
	public float Depth;
	
	public MeshRenderer[] Stars_1;
	public MeshRenderer[] Stars_2;
	public MeshRenderer[] Stars_3;
	public MeshRenderer[] Stars_4;
	public MeshRenderer[] Stars_5;
	public MeshRenderer[] Stars_6;
	public tk2dTextMesh UnitName;
	public tk2dTextMesh PhoneticUnitName;
	public GameObject UnitAnchor;
	public tk2dSprite UnitSprite;
	public GameObject OriginAnchor;
	public tk2dSprite OriginFishSprite;
	public GameObject PromotionAnchor;
	public tk2dSprite PromotionFishSprite;
	public string[] FishSpriteNames;
	public tk2dSprite[] RareNames;
	public string[] SpriteNames;
	
	public ElementChengeModel ElementModel;
	
	/// <summary>
	/// Nothing ties an entry of AnimationNames to an entry of Animations; the two array lengths are
	/// set independently.
	/// </summary>
	public Animation[] Animations;
	public string[] AnimationNames;
	
	public Animator OpenAnimator;
	/// <summary>
	/// Trigger names only act when they match trigger parameters in the animator's controller.
	/// </summary>
	public string NormalTriggerName;
	public string PromotionTriggerName;
	public EffectTrigger FinishTrigger;
	public Animator LightAnimator;
	public string[] LightTriggerName;
	public string PromotionAfterAnimName;
	public EffectTrigger EndTrigger;
	public AnimationSoundTrigger[] SoundTriggers;
}
