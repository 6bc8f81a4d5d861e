/*
 * Pairs a rod object with its graphic ID string.
 */
using UnityEngine;

public class RodInfoModel : MonoBehaviour
{
	public GameObject		RodObject;			/** 竿オブジェクト */

	public string			RodGraphicID;		/** 竿グラフィックID */
}
