/*
 * Component pairing a HomeVariableModel with two HomeRodList2InfoModel blocks: one for the current
 * rod, and one for the selected rod under SelectRodObject.
 */
using UnityEngine;

/// <summary>
/// [ Level ]武器進化画面用VModel
///
/// 機能：
/// ・ビューオブジェクトへのアタッチ
/// ・ビューオブジェクトV情報の保持
/// ・ビューオブジェクトT情報の保持
///
/// </summary>
public class HomeRodList2ViewModel : MonoBehaviour
{
    [Tooltip("ホーム画面用モデル")]
    public HomeVariableModel VariableModel;

    [Tooltip("現在の武器情報")]
    public HomeRodList2InfoModel NowRodInfo;

    [Tooltip("選択中の武器情報の親オブジェクト")]
    public GameObject SelectRodObject;

    [Tooltip("選択中の武器情報")]
    public HomeRodList2InfoModel SelectRodInfo;
}
