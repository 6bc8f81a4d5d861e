/*
 * Holds inspector-set references for a ranking information screen: a clipped banner with its
 * anchor, and arrays of point name, point and own-rank texts. It also has on and off button
 * arrays, display-order and closed-event objects, detail and view-change button roots, and long
 * and short period panels, each with its own date text.
 */
using UnityEngine;

public class HomeRankingInformationViewModel : MonoBehaviour
{
    public GameObject BannerAnchor;
    public tk2dClippedSprite Banner;          //バナー
    public tk2dTextMesh[] PointName;          //ポイント名
    public tk2dTextMesh[] PointText;          //ポイント
    public tk2dTextMesh[] MyRankingText;      //自分の順位
    public HomeVariableModel PanelRoot;
    public GameObject[] DisplayOrders;        //表示順オブジェクト
    public GameObject[] ButtonOn;             //ボタン(有効)
    public GameObject[] ButtonOff;             //ボタン(無効)
    public GameObject ButtonRoot;             //ボタンRoot
    public GameObject BackGround;
    public GameObject[] CloseEventRanking;
    public GameObject DetailButtonRoot;       //「詳細」ボタンRoot
    public GameObject ViewChangeButtonRoot;

    public GameObject PeriodLongPanelRoot;    //期間長Root
    public tk2dTextMesh PeriodYMDLongText;    //期間テキスト
    public GameObject PeriodShortPanelRoot;   //期間短Root
    public tk2dTextMesh PeriodYMDShortText;   //期間テキスト
}
