/*
 * Forwards YorihimeActionEvent calls to YorihimeActionHandler, ignoring them when none is set.
 */
using UnityEngine;

public class GatyaSpecialCommandTrigger : MonoBehaviour {
	public Handler YorihimeActionHandler;

	public void YorihimeActionEvent()
	{
		if( YorihimeActionHandler != null )
		{
			YorihimeActionHandler();
		}
	}
}
