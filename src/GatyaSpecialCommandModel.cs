/*
 * Holds Inspector-assigned scene references, animator trigger names and sprite names used by the
 * special command presentation; it has no logic of its own.
 */
using UnityEngine;

public class GatyaSpecialCommandModel : MonoBehaviour {
	public BoxCollider[] GatyaTouchEffectCollider;
	public Animator TieAnimation;
	public GameObject[] TouchEffectAnimation;
	public string PlayAnimationName;
	
	public Animator GatyaEffectAnimatior;
	public string GatyaSlideTriggerName;
	public string[] GatyaOverflowTriggerNames;
	public string[] GatyaRareTriggerNames;

	public GameObject YorihimeAnchor;
	public string[] YorihimeActionTriggerNames;
	/// <summary>
	/// Component whose YorihimeActionEvent forwards to a handler that other code may assign.
	/// </summary>
	public GatyaSpecialCommandTrigger TriggerObj;
	public GameObject StartEffectRoot;

	public GameObject GatyaActionRoot;

	public GameObject[] FishAnchor;
	public GameObject[] LineObj;

	public string SkipAnimationName;
	public tk2dButton SkipButton;
	public GameObject SkipOn;
	public GameObject SkipOff;

	public tk2dSprite[] DoorSprites;
	public string[] DoorSpriteNames;

	public float YorihimeAnchor_Y;

	public AnimationSoundTrigger[] SoundTriggers;
}
