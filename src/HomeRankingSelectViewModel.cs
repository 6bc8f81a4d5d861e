/*
 * Exposes a shared HomeVariableModel and a yesterday-ranking button object.
 */
using UnityEngine;

public class HomeRankingSelectViewModel : MonoBehaviour
{
    public HomeVariableModel PanelRoot;
    public GameObject YesterdayRankingButton;
}
