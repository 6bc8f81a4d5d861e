/*
 * Builds a "Screen/" resource path from a screen type and the prefab names set on this component,
 * then instantiates that prefab. CreateScreen loads asynchronously through ResourcesLoadManager
 * inside a coroutine and passes the new instance to the Finish callback. The other Create methods
 * load synchronously with Resources.Load, or copy the DefineManager reference, and return the
 * instance directly.
 */
using UnityEngine;
using System.Collections;

public class ScreenFactory : AbstractManager<ScreenFactory>
{
	public string StageScreenName;
	public string DebugScreenName;
	public string HomeScreenName;
	public string FadeScreenName;
	public string LoadingScreenName;
	public string DebugTextViewerName;
	public string TitleScreenName;
	public string LoginBonusScreenName;
	public string WebviewScreenName;
	public string TermsOfServiceScreenName;
	public GameObject DefineManager;
	
	//--------------------------------------------------------------
	public void CreateScreen(ScreenManager.ScreenType type, HandlerObject Finish)
	{
		// An empty path marks a screen type with no mapping below. A blank name field still yields
		// "Screen/", which is not empty and so is still loaded.
		string path = string.Empty;
		switch (type)
		{
		case ScreenManager.ScreenType.Stage:
		{
			path = "Screen/" + StageScreenName;
		}
		break;
		case ScreenManager.ScreenType.DebugMenu:
		{
			path = "Screen/" + DebugScreenName;
		}
		break;
		case ScreenManager.ScreenType.Home:
		{
			path = "Screen/" + HomeScreenName;
		}
		break;
		case ScreenManager.ScreenType.Loading:
		{
			path = "Screen/" + LoadingScreenName;
		}
		break;

		case ScreenManager.ScreenType.Title:
		// Title and RetryTitle instantiate the same prefab.
		case ScreenManager.ScreenType.RetryTitle:
		{
			path = "Screen/" + TitleScreenName;
		}
		break;
		case ScreenManager.ScreenType.LoginBonus:
		{
			path = "Screen/" + LoginBonusScreenName;
		}
		break;
		}

		if (path != string.Empty)
		{
			StartCoroutine(this.CreateScreenCoroutine(path, Finish));
		}
		else
		{
			// An unmapped type reports null at once, without waiting a frame.
			Finish(null);
		}
	}

	private IEnumerator CreateScreenCoroutine(string ScreenPath, HandlerObject Finish)
	{
		GameObject obj = null;
		// The load callback clears this flag, and the loop below then stops waiting. If the
		// callback runs before the loop starts, no frame is waited.
		bool loop = true;
		AbstractManager<ResourcesLoadManager>.GetInstance().ResourceLoad(ScreenPath, (o) =>
				{
					obj = GameObject.Instantiate(o) as GameObject;
					loop = false;
				});

		while(loop)
		{
			// Yields for one frame before checking the flag again.
			yield return 0;
		}

		Finish(obj);
	}

	public GameObject CreateFadeScreen()
	{
		GameObject Instance = null;
		Instance = GameObject.Instantiate(Resources.Load("Screen/" + FadeScreenName)) as GameObject;
		return Instance;
	}

	public GameObject CreateDefineManager()
	{
		GameObject Instance = null;
		// Clones the assigned object rather than loading it from Resources.
		Instance = GameObject.Instantiate(DefineManager);
		return Instance;
	}

	public GameObject CreateDebugTextViewer()
	{
		GameObject Instance = null;
		Instance = GameObject.Instantiate(Resources.Load("Screen/" + DebugTextViewerName)) as GameObject;
		return Instance;
	}

	// Web
	public GameObject CreateWebViewScreen()
	{
		GameObject Instance = null;
		Instance = GameObject.Instantiate(Resources.Load("Screen/" + WebviewScreenName)) as GameObject;
		return Instance;
	}

	// Web
	public GameObject CreateTermsOfService()
	{
		GameObject Instance = null;
		Instance = GameObject.Instantiate(Resources.Load("Screen/" + TermsOfServiceScreenName)) as GameObject;
		return Instance;
	}
	
}
