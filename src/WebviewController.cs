using System.Collections;
using UnityEngine;

// Token: 0x02000845 RID: 2117
public class WebviewController : MonoBehaviour
{
	// Token: 0x06002F35 RID: 12085 RVA: 0x001A8A6F File Offset: 0x001A6C6F
	private void Destroy()
	{
		// Drops references and unsubscribes the close button; the native web view is only hidden,
		// not destroyed, here.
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

	// Token: 0x06002F36 RID: 12086 RVA: 0x001A8AAC File Offset: 0x001A6CAC
	public void StartupScreen(string url, Handler Finish)
	{
		// Cookies are cleared before every page load so no earlier web session carries over.
		AbstractManager<WebviewManager>.GetInstance().RemoveCookie();
		this.viewObject = this.ScreenAnchor.AddComponent<WebViewObject>();
		this.viewObject.Init(delegate (string msg)
		{
		}, false, null);
		this.viewObject.LoadURL(url);
		// The top margin is the distance from the top of the screen to the Top marker, scaled from
		// camera pixels to native pixels; with a 1280-pixel camera, Top at y 1080 and a 1920
		// native height, 200 becomes 300.
		Vector3 topOnScreen = this.MainCamera.WorldToScreenPoint(this.Top.transform.position);
		float topMargin = (float)(this.MainCamera.pixelHeight - topOnScreen.y);
		topMargin *= (float)WebviewManager.NativeScreenHeight / this.MainCamera.pixelHeight;
		int top = (int)topMargin;
		// The bottom margin equals the top margin, so the page sits centred vertically.
		int bottom = top;
		this.viewObject.SetMargins(0, top, 0, bottom);
		this.viewObject.SetVisibility(true);
		// Escape closes the page as the close button does.
		base.StartCoroutine(this.CheckKeyCoroutine());
		this.CloseButton.ButtonDownEvent += this.CloseEvent;
		this.Close = Finish;
	}

	// Token: 0x06002F37 RID: 12087 RVA: 0x001A8BB5 File Offset: 0x001A6DB5
	private IEnumerator CheckKeyCoroutine()
	{
		while (!Input.GetKeyDown(KeyCode.Escape))
		{
			yield return 0;
		}
		this.CloseEvent(null);
		yield break;
	}

	// Token: 0x06002F38 RID: 12088 RVA: 0x001A8BD0 File Offset: 0x001A6DD0
	private void CloseEvent(tk2dButton button)
	{
		// Close is set only after StartupScreen, so a press before then does nothing.
		if (this.Close != null)
		{
			this.viewObject.SetVisibility(false);
			AbstractManager<SoundManager>.GetInstance().PlaySound(4, 0);
			this.Close();
		}
	}

	// Token: 0x040053FB RID: 21499
	public GameObject Top;

	// Token: 0x040053FC RID: 21500
	public GameObject Bottom;

	// Token: 0x040053FD RID: 21501
	public GameObject ScreenAnchor;

	// Token: 0x040053FE RID: 21502
	public Camera MainCamera;

	// Token: 0x040053FF RID: 21503
	public tk2dButton CloseButton;

	// Token: 0x04005400 RID: 21504
	private WebViewObject viewObject;

	// Token: 0x04005401 RID: 21505
	private Handler Close;

	// Token: 0x04005402 RID: 21506
	private int margin = 960;
}
