/*
 * Holds before and after anchors, animators with a play trigger, an end trigger, material anchors,
 * and evolution animators with pattern trigger names.
 */
using UnityEngine;

public class HomeRodEvolutionEffectModel : MonoBehaviour {

	public GameObject BeforeAnchor;
	public GameObject AfterAnchor;
	public Animator[] Animators;
	public string PlayTriggerName;
	public EffectTrigger EndTrigger;

	public GameObject[] MaterialAnchor;
	public Animator[] EvolutionRodAnima;
	public string[] PatternTriggerName;
	
	
}
