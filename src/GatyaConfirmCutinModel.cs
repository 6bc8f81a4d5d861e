/*
 * Holds sound triggers that are set to play along with an animation.
 */
using UnityEngine;

public class GatyaConfirmCutinModel : MonoBehaviour
{
	public AnimationSoundTrigger[] SoundTriggers;			/** アニメーションに合わせて再生するサウンド */

}
