/*
 * Forwards BGChange calls to ChangeTriggerEvent when one is assigned.
 */
using UnityEngine;

public class StageBGTrigger : MonoBehaviour
{
	public Handler ChangeTriggerEvent;

	public void BGChange()
	{
		if (ChangeTriggerEvent != null)
		{
			ChangeTriggerEvent();
		}
	}
}
