/*
 * Inspector-set data for the buffer stock gauge: its animators, eight integer gauge values and the
 * flush, change and end trigger names, with no behavior.
 */
using UnityEngine;
/// <summary>
/// バッファーストック演出のモデル
/// </summary>
public class BufferDirectionStockModel : MonoBehaviour 
{
    //ゲージ演出用のアニメーター
    public Animator[] GageAnimators;
		
	//ゲージの書き込み値
	public int GageFirstNum;
	public int GageSecondNum;
	public int GageThirdNum;
	public int GageFourthNum;
	public int GageFifthNum;
	public int GageSixthNum;
	public int GageSeventhNum;
	public int GageEighthNum;

	//ゲージのトリガーネーム
	public string FlushTriggerName;
	public string ChangeTriggerName;
	public string EndTriggerName;
}
