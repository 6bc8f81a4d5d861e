using UnityEngine;
/// <summary>
/// ステージ背景のアニメーション
/// </summary>
public class StageBGRootModel : MonoBehaviour 
{
    //ステージ背景をそれぞれの要素で配列に格納しておく
    public GameObject[] BGGameObject;
}
