/*
 * Exposes a single HomeVariableModel reference set in the inspector.
 */
using UnityEngine;

public class HomeRodList1ViewModel : MonoBehaviour
{
    [Tooltip("ホーム画面用モデル")]
    public HomeVariableModel VariableModel;
}
