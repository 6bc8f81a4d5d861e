/*
 * Holds an animator and the trigger names set in the Inspector for it to receive.
 */
using UnityEngine;

public class AnimatorTriggerNameModel : MonoBehaviour
{
	public Animator SetAnimatorObject;			/** トリガーを送るアニメーター*/
	public string[] TriggerNames;				/** アニメーションなどで使うトリガー名 */
}
