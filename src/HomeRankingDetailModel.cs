/*
 * Holds the inspector-set text meshes and objects for a ranking event detail panel. These are the
 * title, the detail text, the holding period split into day and hour texts, a background, and the
 * rank and point reward buttons, each with a root and separate on and off objects.
 */
using UnityEngine;

public class HomeRankingDetailModel : MonoBehaviour {

    public tk2dTextMesh TitleText;              //タイトルテキスト
    public tk2dTextMesh EventDetaiText;         //詳細テキスト
    public tk2dTextMesh HoldingDayText;         //開催期間テキスト(日)
    public tk2dTextMesh HoldingHourText;        //開催期間テキスト(時)
    public HomeVariableModel PanelRoot;
    public GameObject BackGround;               //背景
    public GameObject RankRewardButtonRoot;     //リワードボタンRoot
    public GameObject RankRewardButtonOn;       //リワードボタン(有効)
    public GameObject RankRewardButtonOff;      //リワードボタン(無効)
    public GameObject PointRewardButtonRoot;    //リワードボタンRoot
    public GameObject PointRewardButtonOn;      //リワードボタン(有効)
    public GameObject PointRewardButtonOff;     //リワードボタン(無効)
}
