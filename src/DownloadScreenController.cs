/*
 * Full-screen download view that cycles through pages of character art and intro text with
 * cross-fades. ControlCoroutine adds to a timer each frame. Once ViewChangeTime is passed, or the
 * button has set changed, it starts one CrossFadeCoroutine at a time. That coroutine advances
 * pageIndex, fades the old page out and the new one in over 24 frames, then its callback resets
 * the timer and the flag. Two text slots, chosen by page parity, let the outgoing and incoming
 * texts fade together. Call Initialize before StartScreen; SetFinishFlg(true) ends the loop and
 * runs the finish handler.
 */
using System;
using System.Collections;
using UnityEngine;

//
// DLScreenにアタッチされる
// DLダイアログのフル画面版
//
public class DownloadScreenController : MonoBehaviour
{
	/// <summary>
	/// Length of a fade in frames; alpha moves by 1/24 each frame.
	/// </summary>
	private const float CrossFadeTime = 24f;
	
	public float ViewChangeTime;
	public PageObjects[] Pages;
	public tk2dTextMesh[] Intro;
	public tk2dTextColor[] IntroColor;
	public tk2dTextMesh[] CharaName;
	public tk2dTextColor[] CharaNameColor;

	public tk2dButton CrossFadeButton;

	private int pageIndex;
	/// <summary>
	/// Set by the button and cleared when a fade ends; the timer does not advance while it is true.
	/// </summary>
	private bool changed;
	private bool finish;
	private float time;

	public void Initialize()
	{
		pageIndex = 0;
		finish = false;

		foreach (var obj in Pages)
		{
			obj.Page.SetActive(false);
		}
		
		SetText(0,0);

		Pages[0].Page.SetActive(true);

		CrossFadeButton.ButtonDownEvent+= ButtonDown;
	}

	void Destroy()
	{
		foreach (var obj in Pages)
		{
			Resources.UnloadAsset(obj.Page);
			obj.Page = null;
		}

		Pages = null;

		CrossFadeButton.ButtonDownEvent-= ButtonDown;
	}

	public void StartScreen(Handler Finish)
	{
		StartCoroutine(ControlCoroutine(()=>{Finish();}));
	}

	private IEnumerator ControlCoroutine(Handler Finish)
	{
		var loop = true;
		
		time = 0f;
		Coroutine CoroutineData = null;
		while(true)
		{
			
			if(finish){
				break;
			}
			
			if (!changed)
			{
				time += AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRate();
			}
			
			if (changed || time > ViewChangeTime)
			{
				// The null check keeps only one fade running; the callback clears CoroutineData to
				// allow the next one.
				if(CoroutineData == null)
				{
					CoroutineData = StartCoroutine(CrossFadeCoroutine(()=>{
						CoroutineData = null;
						time = 0f;
						changed = false;
					}));
				}
			}
			yield return 0;
		}

		Finish();

	}

	private void SetText(int p_index, int idx)
	{
		var page = Pages[p_index];

		Intro[idx].text = page.IntroText;
		CharaName[idx].text = page.CharaName;
	}

	public void SetFinishFlg(bool flg)
	{
		finish = flg;
	}

	private IEnumerator CrossFadeCoroutine(Handler Finish)
	{
		int old_page = pageIndex;
		// Wraps to the first page: with 3 pages, index 2 goes to 0.
		pageIndex++;
		if (pageIndex >= Pages.Length)
		{
			pageIndex = 0;
		}
		
		// Parity picks the text slot, so page 0 uses slot 0 and page 1 uses slot 1.
		int pre = old_page % 2;
		int now = pageIndex % 2;
		var c_visible = Color.white;
		var c_invisible = new Color(1f, 1f, 1f, 0f);

		SetText(old_page, pre);
		SetText(pageIndex, now);
		
		Pages[old_page].SpriteColor.color = c_visible;

		IntroColor[pre].MainColor = c_visible;
		CharaNameColor[pre].MainColor = c_visible;

		Pages[pageIndex].Page.SetActive(true);
		Pages[pageIndex].SpriteColor.color = c_invisible;

		IntroColor[now].MainColor = c_invisible;
		CharaNameColor[now].MainColor = c_invisible;
		
		float add_alpha = 1/CrossFadeTime;

		// After 24 steps the old alpha reaches about 0 and the new about 1.
		for (int i = 0; i < CrossFadeTime; i++)
		{
			c_visible.a -= add_alpha;
			Pages[old_page].SpriteColor.color = c_visible;

			IntroColor[pre].MainColor = c_visible;
			CharaNameColor[pre].MainColor = c_visible;
			
			c_invisible.a += add_alpha;
			Pages[pageIndex].SpriteColor.color = c_invisible;
			
			IntroColor[now].MainColor = c_invisible;
			CharaNameColor[now].MainColor = c_invisible;
			
			yield return 0;
		}
		
		// The old page is deactivated only after it has faded out.
		Pages[old_page].Page.SetActive(false);
		
		Finish();
	}

	void ButtonDown(tk2dButton button)
	{
		// Ignored while a simple window is open or a change is already pending.
		if(!AbstractManager<SimpleWindowManager>.GetInstance().IsActiveWindow && !changed)
		{
			changed = true;
		}
	}
}

/// <summary>
/// Per-page data: the root object, its tinted sprite, and the name and intro text copied into the
/// text slots.
/// </summary>
[Serializable]
public class PageObjects
{
	public GameObject Page;
	public tk2dSpriteColor SpriteColor;
	public string CharaName;
	[TextArea(2, 15)]
	public string IntroText;
}
