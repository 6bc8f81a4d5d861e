/*
 * Shows a web page in a native WebViewObject added under ScreenAnchor. StartupScreen clears
 * cookies, loads the URL, derives equal top and bottom margins from the Top marker, starts an
 * Escape watcher and stores Finish; the close button or Escape then hides the view, plays a sound
 * and calls Finish.
 */
using System.Collections;
using UnityEngine;

public class WebviewController : MonoBehaviour
{
	private void Destroy()
	{
		if (this.viewObject != null)
		{
			this.viewObject = null;
		}
		if (this.Close != null)
		{
			this.Close = null;
		}
		this.CloseButton.ButtonDownEvent -= this.CloseEvent;
	}

	public void StartupScreen(string url, Handler Finish)
	{
		AbstractManager<WebviewManager>.GetInstance().RemoveCookie();
		this.viewObject = this.ScreenAnchor.AddComponent<WebViewObject>();
		this.viewObject.Init(delegate (string msg)
		{
		}, false, null);
		this.viewObject.LoadURL(url);
		Vector3 topOnScreen = this.MainCamera.WorldToScreenPoint(this.Top.transform.position);
		// Top margin in native pixels: with pixelHeight 1280, Top at screen y 1180 and
		// NativeScreenHeight 1920, 100 camera pixels scale to 150, used for both edges.
		float topMargin = (float)(this.MainCamera.pixelHeight - topOnScreen.y);
		topMargin *= (float)WebviewManager.NativeScreenHeight / this.MainCamera.pixelHeight;
		int top = (int)topMargin;
		int bottom = top;
		this.viewObject.SetMargins(0, top, 0, bottom);
		this.viewObject.SetVisibility(true);
		base.StartCoroutine(this.CheckKeyCoroutine());
		this.CloseButton.ButtonDownEvent += this.CloseEvent;
		this.Close = Finish;
	}

	private IEnumerator CheckKeyCoroutine()
	{
		while (!Input.GetKeyDown(KeyCode.Escape))
		{
			yield return 0;
		}
		this.CloseEvent(null);
		yield break;
	}

	private void CloseEvent(tk2dButton button)
	{
		if (this.Close != null)
		{
			this.viewObject.SetVisibility(false);
			AbstractManager<SoundManager>.GetInstance().PlaySound(4, 0);
			this.Close();
		}
	}

	public GameObject Top;

	public GameObject Bottom;

	public GameObject ScreenAnchor;

	public Camera MainCamera;

	public tk2dButton CloseButton;

	private WebViewObject viewObject;

	private Handler Close;

	private int margin = 960;
}
