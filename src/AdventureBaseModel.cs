/*
 * Component holding the adventure screen's scene references: roots, background and bust-up
 * controllers, text windows, camera, skip button and per-slot bust-up objects. The two
 * serializable classes group each window's model, text mesh and send icon, and each bust-up's
 * balloon root and balloon models.
 */
using UnityEngine;


public class AdventureBaseModel : MonoBehaviour
{
    /// <summary>
    /// ゲーム進行のルート
    /// </summary>
    public GameObject AdventureRoot;
    public GameObject AdventureTextRoot;
    /// <summary>
    /// 背景、CGプロパティ
    /// </summary>
    public BgController bgController;
    /// <summary>
    /// バストアッププロパティ
    /// </summary>
    public BustupController BuController;

    public TextWindowObjects[] TextWindow;
    public TextWindowObjects TimePlaceWindow;
    public TextWindowObjects DescriptiveWindow;

    public Camera AdventureCamera;
    public tk2dButton SkipButton;

    public BustupObjects[] Bustup;

}
[System.Serializable]
public class BustupObjects
{
    public GameObject BaloonRoot;
    public GameObject[] BaloonModel;
}

[System.Serializable]
public class TextWindowObjects
{
    public GameObject WindowModel;
    public tk2dTextMesh FrontText;
    public GameObject SendIcon;
}
