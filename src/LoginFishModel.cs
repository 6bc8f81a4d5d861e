/*
 * Inspector-set references for the login fish scene: animators with trigger name lists, touch
 * colliders, effect and sound triggers, skip button states, and four lottery tables.
 */
using UnityEngine;

public class LoginFishModel : MonoBehaviour {

    public Animator TouchFishAnimator;
    public string[] TouchFishTriggerNames;
    public Animator FishingFishAnimator;
    public string[] FishingFishTriggerNames;
    public Animator LoginEffectAnimator;
    public string[] LoginEffectTriggerNames;
    public BoxCollider[] TouchCollider;
    public EffectTrigger EffectTrigger;
    public AnimationSoundTrigger SoundTrigger;
    public tk2dButton SkipButton;
    public GameObject SkipOn;
    public GameObject SkipOff;
    public LoginBonusLotteryModel[] SmallLucky;
    public LoginBonusLotteryModel[] MediumLucky;
    public LoginBonusLotteryModel[] LargeLucky;
    public LoginBonusLotteryModel[] UltraLucky;
    public AnimationSoundTrigger[] DirectSoundTriggers;

}

/// <summary>
/// Serializable lets the inspector edit the lucky arrays of this plain class, and each entry pairs
/// a trigger name with a percentage.
/// </summary>
[System.Serializable]
public class LoginBonusLotteryModel {
    public string TriggerName;
    public int Percentage;
}
