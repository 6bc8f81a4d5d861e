/*
 * References for a period ranking panel: a banner anchor, sprite and button, own rank and point
 * texts, a finished-event object, and a period plate with its date text.
 */
using UnityEngine;

public class PeriodRankingPanel : MonoBehaviour
{
    public GameObject RankingBannerAnchor;
    public tk2dBaseSprite Banner;
    public tk2dButton Button;
    public tk2dTextMesh[] MyOrderNoTexts;
    public tk2dTextMesh[] MyPointTexts;

    public GameObject FinishEvent;
    public GameObject PeriodPlate;
    public tk2dTextMesh PeriodYMDText;
}
