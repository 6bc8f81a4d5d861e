using UnityEngine;

/// <summary>
/// 年齢登録(生年月日登録)のビューモデル
/// シーン上に設置
/// </summary>
public class HomeAgeRegistrationViewModel : MonoBehaviour
{
	// 年の文字
	public tk2dTextMesh BirthYearText;
	// 月の文字
	public tk2dTextMesh BirthMonthText;
	// 年を押すボタン
	public tk2dButton BirthYearButton;
	// 月を押すボタン
	public tk2dButton BirthMonthButton;
	
}
