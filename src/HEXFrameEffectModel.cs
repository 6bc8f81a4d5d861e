/*
 * Holds the HEX frame objects, one sprite name per element, and three explosion trigger names, all
 * set in the inspector.
 */
using UnityEngine;

/// <summary>
/// HEXエフェクトを管理するモデル
/// </summary>
public class HEXFrameEffectModel : MonoBehaviour 
{
   
    public GameObject[] HEXFrames;
    
    public string FireSpriteName;
    public string WaterSpriteName;
    public string WoodSpriteName;
    public string LightSpriteName;
    public string DarkSpriteName;

    public string Explosion7_Trigger;
    public string Explosion3_1_Trigger;
    public string Explosion3_2_Trigger;

}
