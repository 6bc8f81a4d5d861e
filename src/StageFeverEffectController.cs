/*
 * Keeps a fever effect object alive from the stage into the home screen, then destroys it after
 * the home screen's next fade cycle. Update advances a phase machine each frame: it looks up scene
 * roots by absolute path and polls FadeManager's fade flag.
 */
using System;
using UnityEngine;

public class StageFeverEffectController : MonoBehaviour
{
	private enum Phase
	{
		InGame,
		GameOut,
		HomeIn,
		InHome,
		HomeOut,
		Done
	}

	private StageFeverEffectController.Phase phase;

	private string[] objName = new string[]
	{
		string.Empty
	};

	private void Start()
	{
		this.phase = StageFeverEffectController.Phase.InGame;
	}

	private void Update()
	{
		switch (this.phase)
		{
		case StageFeverEffectController.Phase.InGame:
			// A leading slash makes Find search from the scene root. Once the stage root is gone,
			// the cut-in is destroyed and the fever children are hidden.
			if (base.transform.Find("/stagescreenroot(Clone)") == null)
			{
				AbstractManager<Stage3DCutInManager>.GetInstance().CutInDestroy();
				if (base.gameObject.transform.FindChild("FeverByou") != null)
				{
					base.gameObject.transform.FindChild("FeverByou").gameObject.SetActive(false);
				}
				if (base.gameObject.transform.FindChild("FeverEffect") != null)
				{
					base.gameObject.transform.FindChild("FeverEffect").gameObject.SetActive(false);
				}
				this.phase = StageFeverEffectController.Phase.GameOut;
			}
			break;
		case StageFeverEffectController.Phase.GameOut:
			// Waits for the home root to appear.
			if (base.transform.Find("/homescreen(Clone)/HomeScreenAnchor/HomeUIScreen(Clone)/MainActionRoot/ViewCamera/Anchor/HomeRoot(Clone)") != null)
			{
				this.phase = StageFeverEffectController.Phase.HomeIn;
			}
			break;
		case StageFeverEffectController.Phase.HomeIn:
			// HomeIn waits for the current fade to end, InHome for the next fade to start, and
			// HomeOut for that fade to end.
			if (!AbstractManager<FadeManager>.GetInstance().GetFadeActionFlg())
			{
				this.phase = StageFeverEffectController.Phase.InHome;
			}
			break;
		case StageFeverEffectController.Phase.InHome:
			if (AbstractManager<FadeManager>.GetInstance().GetFadeActionFlg())
			{
				this.phase = StageFeverEffectController.Phase.HomeOut;
			}
			break;
		case StageFeverEffectController.Phase.HomeOut:
			if (!AbstractManager<FadeManager>.GetInstance().GetFadeActionFlg())
			{
				this.phase = StageFeverEffectController.Phase.Done;
			}
			break;
		// Done destroys this object on the frame after that phase is reached.
		default:
			UnityEngine.Object.Destroy(base.gameObject);
			break;
		}
		// From HomeIn onward, if the home root disappears the phase jumps straight to Done.
		if (this.phase >= StageFeverEffectController.Phase.HomeIn && base.transform.Find("/homescreen(Clone)/HomeScreenAnchor/HomeUIScreen(Clone)/MainActionRoot/ViewCamera/Anchor/HomeRoot(Clone)") == null)
		{
			this.phase = StageFeverEffectController.Phase.Done;
		}
	}
}
