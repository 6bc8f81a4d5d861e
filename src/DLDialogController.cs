/*
 * Drives a download progress dialog made of a bar, a "current/total" counter, a percent label and
 * text roots that switch between download, decompress and finished states. Awake stores the bar's
 * full size, and every later call sets the bar width as a fraction of it. InitializeCount sets the
 * total and empties the bar, so it must run before UpdateCount or FinishCount. FinishCount fills
 * the bar and shows the finished text.
 */
using System;
using UnityEngine;

public class DLDialogController : MonoBehaviour
{
	public GameObject LoadingBar;
	private tk2dSliceSprite lbSprite;

	public GameObject CountRoot;
	public GameObject DownloadTextRoot;
	public GameObject DecompileTextRoot;

	public tk2dTextMesh CountText;
	public tk2dTextMesh PercentText;

	public GameObject DownloadFinishTextRoot;

	private int maxCount;
	/// <summary>
	/// Full bar size from Awake: width 0 is an empty bar and dimension.x is a full one.
	/// </summary>
	private Vector2 dimension;

	private readonly string CountFormat = "{0}/{1}";
	private readonly string PercentFormat = "{0}%";

	// Use this for initialization
	void Awake ()
	{
		lbSprite = LoadingBar.GetComponent<tk2dSliceSprite>();
		dimension = lbSprite.Dimensions;
	}

	public void InitializeCount(int max, bool Single = false)
	{
		this.maxCount = max;
	
		// The counter is one-based here, so the first item shows as "1/max".
		CountText.text = string.Format(CountFormat, 1, max);
		PercentText.text = string.Format(PercentFormat, 0);

		lbSprite.SetDimensions(0.0f, dimension.y);
		DownloadFinishTextRoot.SetActive(false);
	}

	public void UpdateCount(int count, int par)
	{
		DownloadTextRoot.gameObject.SetActive(true);
		// count is zero-based: count 2 with maxCount 5 shows "3/5".
		CountText.text = string.Format(CountFormat, (count+1), maxCount);

		int Par = par;
		PercentText.text = string.Format(PercentFormat, Par);

		// The width scales linearly with the percent: par 40 with a full width of 300 gives 120.
		lbSprite.SetDimensions(dimension.x * (Par/100.0f), dimension.y);
	}

	/// <summary>
	/// Percent-only overload that leaves the counter and the text roots as they are.
	/// </summary>
	public void UpdateCount(int par)
	{
		int Par = par;
		PercentText.text = string.Format(PercentFormat, Par);

		lbSprite.SetDimensions(dimension.x * (Par/100.0f), dimension.y);
	}

	public void FinishCount()
	{
		CountText.gameObject.SetActive(true);
		CountText.text = string.Format(CountFormat, maxCount, maxCount);
		// Forces the bar to full width, whatever the last percent was.
		lbSprite.SetDimensions(dimension.x, dimension.y);
		PercentText.gameObject.SetActive(false);
		
		DownloadFinishTextRoot.SetActive(true);
	}

	/// <summary>
	/// Swaps the download label for the decompress label; DeComplieTextClose hides both.
	/// </summary>
	public void DeComplieTextOpen(){
		DownloadTextRoot.gameObject.SetActive(false);
		DecompileTextRoot.gameObject.SetActive(true);
	}

	public void DeComplieTextClose(){
		DownloadTextRoot.gameObject.SetActive(false);
		DecompileTextRoot.gameObject.SetActive(false);
	}
}
