using UnityEngine;

public class GatyaConfirmEffectModel : MonoBehaviour
{
	public GameObject			Root;			/** ルートオブジェクト */
	public MeshRenderer[]		WordObjects;	/** 文字オブジェ */

	public tk2dSprite			LinesSprite;	/** ラインオブジェ */
	/// <summary>
	/// Index 0 to 2 maps to God, Legend and Guild rank styles.
	/// </summary>
	public string[]				LinesSpriteNames;	/** ラインオブジェのスプライト名[ 0:ゴッド 1:レジェンド 2:ギルド]*/

	public MeshRenderer[]		StarSprites;		/** 星オブジェ */

	public AnimationSoundTrigger[] SoundTriggers;			/** アニメーションに合わせて再生するサウンド */
}
