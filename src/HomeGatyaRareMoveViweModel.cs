using UnityEngine;

/// <summary>
/// 配置型のレア度キャラクター情報表示用のモデル
/// </summary>
public class HomeGatyaRareMoveViweModel : HomeGatyaMoveBaseModel
{
   
}
