/*
 * Links a YORIHIMEModel with the animators for the character and the rod.
 */
using UnityEngine;

public class YORIHIMEInfoModel : MonoBehaviour
{
	public YORIHIMEModel YorihimeModel;		/** ヨリヒメアニメーション調整パラメータ */

	public Animator YorihimeAnima;			/** ヨリヒメアニメーター */
	public Animator RodAnima;				/** 竿アニメーター */
}
