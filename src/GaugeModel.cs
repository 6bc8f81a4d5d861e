using UnityEngine;

/// <summary>
/// A bar gauge: HomeScreenController sets the width of Gauge between MinSize and MaxSize.
/// </summary>
public class GaugeModel : MonoBehaviour
{
	public tk2dSlicedSprite Gauge;
	public float MaxSize;
	public float MinSize;
}
