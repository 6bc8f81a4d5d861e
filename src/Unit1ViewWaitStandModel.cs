/*
 * Bundles a stand anchor, a box status record and a graphics refresh flag.
 */
using UnityEngine;

// 立ち絵生成待ち情報
public class Unit1ViewWaitStandModel
{
	public GameObject Anchor;
	public BoxMonsterStatusInfo b_info;
	public bool GraphicReflesh;
}
