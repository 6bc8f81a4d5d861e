/*
 * References the clear-selection and OK buttons, and the texts for the selected count, the money
 * held and the trade points.
 */
using UnityEngine;

public class HomeBoxSaleModel : MonoBehaviour
{
	public tk2dButton	SelectClearButton;				/** 選択解除ボタン */
	public tk2dButton	OKButton;						/** OKボタン */	
	public tk2dTextMesh	SelectNumText;					/** 選択数 */
	public tk2dTextMesh	TotalMoney;						/** 所持金 */
	public tk2dTextMesh	TradePoint;						/** 交換ポイント */
}
