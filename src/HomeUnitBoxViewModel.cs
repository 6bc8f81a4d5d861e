/*
 * Groups a HomeVariableModel, a HomeBoxSaleModel and the monster box count texts for the unit box
 * screen.
 */
using UnityEngine;

public class HomeUnitBoxViewModel : MonoBehaviour
{
    [Tooltip("ホーム画面用モデル")]
    public HomeVariableModel VariableModel;

    [Tooltip("ボックス拡張セールモデル")]
    public HomeBoxSaleModel SaleModel;

    [Tooltip("モンスターBox数")]
    public tk2dTextMesh[] BoxCount;
}
