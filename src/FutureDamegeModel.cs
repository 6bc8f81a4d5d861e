/*
 * Inspector-set data for the upcoming damage display: rank colors, seven integer values, a color
 * change animator, two trigger names, and normal and rainbow roots.
 */
using UnityEngine;

/// <summary>
/// 前ダメージのモデル
/// </summary>
public class FutureDamegeModel : MonoBehaviour 
{
	//色
	public Color[] RankColors;
	
	//スライスコンボ
    public int FirstNum;
	public int SecondNum;
	public int ThirdNum;
	public int FourthNum;
	public int FifthNum;
	public int SixthNum;
	public int SeventhNum;

    public Animator ColorChangeAnimator;

	public string EightTrigger;
	public string ClearTrigger;

	public GameObject NormalRoot;
	public GameObject RainbowRoot;
}
