using UnityEngine;

/// <summary>
/// [Streamline]
/// 
/// アイテム活用リストのフレームを、共通化するための画面に依存しない汎用
/// Flameのビューモデル情報基礎クラス
/// </summary>
public class ItemFrameModel : MonoBehaviour {

    public GameObject[] RareStarObjects;
    public GameObject ThumbAnchor;

}
