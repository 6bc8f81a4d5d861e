/*
 * Progress display like the download dialog, but it writes to arrays of count and percent labels
 * and formats the count as "(n/max)". InitializeCount hides the counters when Single is true. The
 * two-argument UpdateCount shows them again and the one-argument form hides them. The bar width
 * scales from the full width cached in Awake.
 */
using UnityEngine;
using System;

public class ProgressScreenController : MonoBehaviour
{
	public GameObject LoadingBar;
	private tk2dSliceSprite lbSprite;

	public tk2dTextMesh[] CountText;
	public tk2dTextMesh[] PercentText;

	private int maxCount;
	private Vector2 dimension;

	private readonly string CountFormat = "({0}/{1})";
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
		
		for(int i = 0;i < CountText.Length;i++){
			// The counter starts at 0 here.
			CountText[i].text = string.Format(CountFormat, 0, max);
			CountText[i].gameObject.SetActive(!Single);
		}
		for(int i =0; i < PercentText.Length; i++){
			PercentText[i].text = string.Format(PercentFormat, 0);
		}

		lbSprite.SetDimensions(0.0f, dimension.y);
	}

	public void UpdateCount(int count, int par)
	{
		for(int i = 0; i < CountText.Length; i++){
			CountText[i].gameObject.SetActive(true);
			// count is shown as passed, with no +1, unlike DLDialogController.
			CountText[i].text = string.Format(CountFormat, count, maxCount);
		}

		int Par = par;
		for(int i =0; i < PercentText.Length; i++){
			PercentText[i].text = string.Format(PercentFormat, Par);
		}

		// For example, par 25 with a full width of 400 gives a width of 100.
		lbSprite.SetDimensions(dimension.x * (Par/100.0f), dimension.y);
	}

	public void UpdateCount(int par)
	{
		for(int i = 0; i < CountText.Length; i++){
			CountText[i].gameObject.SetActive(false);
		}

		int Par = par;
		for(int i =0; i < PercentText.Length; i++){
			PercentText[i].text = string.Format(PercentFormat, Par);
		}

		lbSprite.SetDimensions(dimension.x * (Par/100.0f), dimension.y);
	}
}
