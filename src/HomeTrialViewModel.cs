/*
 * Holds references for a trial screen. These are on and off button objects for the daily, weekly,
 * event and indefinite tabs, three description info objects, and one achievement icon per tab.
 */
using UnityEngine;

/// <summary>
/// [ Level ]
/// 
/// 機能：
/// ・ビューオブジェクトへのアタッチ
/// ・ビューオブジェクトのModel情報の保持
/// 
/// </summary>
public class HomeTrialViewModel : MonoBehaviour
{
    public HomeVariableModel VariableObject;

    public GameObject DayryButtonOn;
    public GameObject DaylyButtonOff;
    public GameObject WeeklyButtonOn;
    public GameObject WeeklyButtonOff;
    public GameObject EventButtonOn;
    public GameObject EventButtonOff;
    public GameObject IndefiniteButtonOn;
    public GameObject IndefiniteButtonOff;

    public GameObject EventDescInfo;
    public GameObject NormalDescInfo;
    public GameObject NonTrialDescInfo;

    //達成状況アイコン
    public GameObject DayryAchievementIcon;
    /// <summary>
    /// These icons match, one for one, the four on and off button pairs above.
    /// </summary>
    public GameObject WeeklyAchievementIcon;
    public GameObject EventAchievementIcon;
    public GameObject IndefiniteAchievementIcon;
}
