/*
 * Holds an Animator and the names of its short and long triggers.
 */
using UnityEngine;

/// <summary>
/// バッファーアクティブサークルのモデル
/// </summary>
public class BufferActiveCircleModel : MonoBehaviour 
{
	public Animator	AnimatorObject;
	public string ShortTriggerName;
	public string LongTriggerName;
}
