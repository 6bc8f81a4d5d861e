using UnityEngine;


/// <summary>
/// A body object plus one object for each face variant, set in the Inspector.
/// </summary>
public class BustupPartsModel : MonoBehaviour
{ 
    /// <summary>
    /// バストアップ体部分
    /// </summary>
    public GameObject Body;
    /// <summary>
    /// 表情変化表示部分
    /// </summary>
    public GameObject[] Face;
}
