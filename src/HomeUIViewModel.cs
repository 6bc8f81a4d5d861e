/*
 * Home UI references: news, trial and present icon roots, each with its text array, plus a
 * HomePageInfoModel for the banner pages.
 */
using UnityEngine;

public class HomeUIViewModel : MonoBehaviour {


    public GameObject NewsIconRoot;
    public tk2dTextMesh[] NewsIconText;
    public GameObject TrialIconRoot;
    public tk2dTextMesh[] TrialIconText;
    public GameObject PresentIconRoot;
    public tk2dTextMesh[] PresentIconText;
    public HomePageInfoModel BannerPages;
}
