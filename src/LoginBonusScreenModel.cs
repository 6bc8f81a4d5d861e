/*
 * Holds three anchors, two cameras and the loop trigger name for the login bonus screen.
 */
using UnityEngine;

public class LoginBonusScreenModel : MonoBehaviour {

    public GameObject YorihimeAnchor;
    public GameObject BikuAnchor;
    public GameObject ShipAnchor;

    public Camera ViewCamera;

    public Camera ViewCamera3D;

    

    //---Animation Trigger

    // 待機ループ用
    public string LoginLoopTrigger;
}
