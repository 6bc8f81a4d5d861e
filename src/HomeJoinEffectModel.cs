/*
 * Holds join effect references: a monster sprite and anchors, animators with a play trigger, join
 * animators with pattern trigger names, an end trigger, and a skill-up animator with its trigger.
 */
using UnityEngine;

public class HomeJoinEffectModel : MonoBehaviour {
	
	public GameObject MonsterAnchor;
	public tk2dSprite MonsterSprite;
	public GameObject[] MaterialMonsterAnchor;
	public Animator[] Animators;
	public string PlayTriggerName;	
	public Animator[] JoinUnitAnima;
	public string[] JoinPatternTriggerName;
	public EffectTrigger EndTrigger;
	public Animator SkillUpAnimator;
	public string SkillUpTriggerName;
	public GameObject PowerUpRoot;
}
