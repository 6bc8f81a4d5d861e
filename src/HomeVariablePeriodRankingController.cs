/*
 * Builds and refreshes a scrolling list of period ranking panels from an array of RankingHistory
 * entries. CreateVariableObjects starts GraphicRefleshCoroutine, which stores the array and, on
 * the first graphic refresh, creates anchors and waits for InitCreateCoroutine to build one panel
 * per anchor. It then adds buttons and runs ActiveUpdate. ActiveUpdate lets the base class update
 * the visible positions first, then starts banner loads and arms each visible panel's button with
 * term and type. It also fills in the finish state, the player's order and points, and the
 * open-to-close dates. The histories field is the state these steps share.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class HomeVariablePeriodRankingController : HomeVariableControllerBase
{
	/// <summary>
	/// Holds the latest array passed in; ActiveUpdate reads it by anchor position index, not by
	/// AnchorID.
	/// </summary>
	private RankingHistory[] histories;

	public HomeVariablePeriodRankingController(HomeVariableModel m, MonoBehaviour CoroutineObj)
		: base(m, CoroutineObj)
	{
		SetActiveCheckCamera(AbstractManager<WindowManager>.GetInstance().GetInnerCamera());
	}

	/// <summary>
	/// Returns at once; the work runs on CoroutineObject and Finish is called when it ends, even
	/// when refresh is false, in which case only the stored histories change.
	/// </summary>
	public void CreateVariableObjects(RankingHistory[] histories, bool refresh, Handler Finish)
	{
		CoroutineObject.StartCoroutine(GraphicRefleshCoroutine(histories, refresh, Finish));
	}

	private IEnumerator GraphicRefleshCoroutine(RankingHistory[] histories, bool GraphicReflesh, Handler Finish)
	{
		// Stored before any yield, so a later ActiveUpdate sees the new data even when no graphics
		// are rebuilt.
		this.histories = histories;
		if (GraphicReflesh)
		{
			SetViewCount(histories.Length);
			// A null AnchorList marks the first build; later refreshes reuse the existing panels
			// and only re-add buttons.
			if (AnchorList == null)
			{
				AnchorCreate(histories.Length, model.PlacementRevers, 4);
				bool loop = true;
				// The child coroutine clears loop through its callback, and this loop polls once
				// per frame until then, so AddButtons and ActiveUpdate see a complete ViewObject
				// list.
				CoroutineObject.StartCoroutine(InitCreateCoroutine(delegate
				{
					loop = false;
				}));
				while (loop)
				{
					yield return 0;
				}
				AddButtons();
				ActiveUpdate();
			}
			else
			{
				AddButtons();
			}
		}
		Finish();
	}

	private IEnumerator InitCreateCoroutine(Handler Finish)
	{
		// Rebuilt so that its entries line up one-to-one with AnchorList by index.
		ViewObject.Clear();
		GameObject obj2 = null;
		GameObject ViewObj = null;
		bool loop2 = false;
		int i = 0;
		while (i < AnchorList.Count)
		{
			loop2 = true;
			// Creation is asynchronous; loop2 is reset for each anchor and the coroutine yields
			// every frame until the callback delivers the prefab, so panels are made one at a time
			// in anchor order.
			AbstractManager<HomeFactory>.GetInstance().CreatePartsObjectModel(HomePartsPfefabsModel.PartsName.PeriodRanking, delegate(GameObject b)
			{
				obj2 = b;
				loop2 = false;
			});
			while (loop2)
			{
				yield return 0;
			}
			// An empty wrapper object sits between the anchor and the panel, at zero local
			// position and unit scale, and takes the anchor's layer.
			ViewObj = new GameObject();
			ViewObj.transform.localPosition = Vector3.zero;
			PeriodRankingPanel element = null;
			if (obj2 != null)
			{
				element = obj2.GetComponent<PeriodRankingPanel>();
				obj2.transform.parent = ViewObj.transform;
				obj2.transform.localPosition = Vector3.zero;
				obj2.transform.localScale = Vector3.one;
			}
			ViewObj.transform.parent = AnchorList[i].transform;
			ViewObj.transform.localScale = Vector3.one;
			ViewObj.transform.localPosition = Vector3.zero;
			ViewObj.ChangeLayer(AnchorList[i].layer);
			ViewObject.Add(new VariableObjectStatus());
			ViewObject[ViewObject.Count - 1].VariableObject = ViewObj;
			ViewObject[ViewObject.Count - 1].PeriodRankingPanel = element;
			ViewObject[ViewObject.Count - 1].BannerSprite = element.Banner;
			HomeInnerTransitionModel tModel = new HomeInnerTransitionModel();
			element.Button.viewCamera = AbstractManager<WindowManager>.GetInstance().GetInnerCamera();
			tModel.Button = element.Button;
			tModel.DownButtonSpecialCommandID = 97;
			tModel.DownSoundID = 2;
			tModel.DownButtonSpecialArguments = null;
			// The button stays disabled until CreateObjectThumbnail assigns arguments for a
			// visible position.
			element.Button.enabled = false;
			ViewObject[ViewObject.Count - 1].TransModel.Add(tModel);
			i++;
		}
		Finish();
	}

	private void CreateObjectThumbnail(RankingHistory[] histories)
	{
		for (int i = 0; i < AnchorPositionList.Count; i++)
		{
			if (AnchorPositionList[i].GetActive)
			{
				int anchorID = AnchorPositionList[i].AnchorID;
				VariableObjectStatus variableObjectStatus = ViewObject[anchorID];
				// A banner load starts only when none is running and nothing is set yet;
				// otherwise, with a pending anchor change and an existing banner sprite, that
				// sprite is handed to the anchor instead.
				if (AnchorPositionList[i].ThumbnailLoadCoroutine == null && !AnchorPositionList[i].SetObject)
				{
					string bn = histories[i].BannerName;
					AnchorPositionList[i].SetCoroutineData(CoroutineObject.StartCoroutine(BannerLoadCoroutine(BannerFactory.BannerType.Event, AnchorPositionList[i], variableObjectStatus, bn)));
				}
				else if (AnchorPositionList[i].ThumbnailLoadCoroutine == null && AnchorPositionList[i].ChengeAnchorFlg && variableObjectStatus.BannerSprite != null)
				{
					AnchorPositionList[i].AnchorChenge(variableObjectStatus.BannerSprite);
				}
				// Term and Type become the button's two special-command arguments, and only then
				// is the button enabled.
				variableObjectStatus.TransModel[0].DownButtonSpecialArguments = new int[2] { histories[i].Term, histories[i].Type };
				variableObjectStatus.TransModel[0].Button.enabled = true;
			}
		}
	}

	private void ObjectViewRefresh(RankingHistory[] histories)
	{
		for (int i = 0; i < AnchorPositionList.Count; i++)
		{
			if (AnchorPositionList[i].GetActive)
			{
				int anchorID = AnchorPositionList[i].AnchorID;
				// Positions whose AnchorID is -1 have no panel and are skipped.
				if (anchorID == -1)
				{
					continue;
				}
				PeriodRankingPanel periodRankingPanel = ViewObject[anchorID].PeriodRankingPanel;
				// Once the close time has passed, the finish marker is shown; before that, the
				// period plate is shown.
				if (histories[i].CloseTime <= AbstractManager<TimeManager>.GetInstance().GetServerTimeToDateTime)
				{
					periodRankingPanel.FinishEvent.SetActive(true);
					periodRankingPanel.PeriodPlate.SetActive(false);
				}
				else
				{
					periodRankingPanel.PeriodPlate.SetActive(true);
					periodRankingPanel.FinishEvent.SetActive(false);
				}
				// A MyOrder of zero or less shows a dash in every order and point text; MyOrder 3
				// with MyPoint 1200 writes 3 and 1200 into all copies.
				if (histories[i].MyOrder > 0)
				{
					for (int j = 0; j < periodRankingPanel.MyOrderNoTexts.Length; j++)
					{
						periodRankingPanel.MyOrderNoTexts[j].text = histories[i].MyOrder.ToString();
					}
					for (int j = 0; j < periodRankingPanel.MyPointTexts.Length; j++)
					{
						periodRankingPanel.MyPointTexts[j].text = histories[i].MyPoint.ToString();
					}
				}
				else
				{
					for (int j = 0; j < periodRankingPanel.MyOrderNoTexts.Length; j++)
					{
						periodRankingPanel.MyOrderNoTexts[j].text = "-";
					}
					for (int j = 0; j < periodRankingPanel.MyPointTexts.Length; j++)
					{
						periodRankingPanel.MyPointTexts[j].text = "-";
					}
				}
				// The ja-JP culture makes the ddd token yield a Japanese abbreviated weekday; the
				// result reads open date, wave dash, close date.
				string text = histories[i].CloseTime.ToString("yyyy年M月d日(ddd)", new CultureInfo("ja-JP"));
				string text2 = histories[i].OpenTime.ToString("yyyy年M月d日(ddd)", new CultureInfo("ja-JP"));
				periodRankingPanel.PeriodYMDText.text = text2 + "～" + text;
			}
		}
	}

	public override void ObjectDelete()
	{
		base.ObjectDelete();
	}

	public override void ActiveUpdate(float minX = 0f, float maxX = 1f, float minY = 0f, float maxY = 1f)
	{
		// The base update runs first so GetActive and AnchorID reflect the current view before
		// panels are filled.
		base.ActiveUpdate(minX, maxX, minY, maxY);
		CreateObjectThumbnail(histories);
		ObjectViewRefresh(histories);
	}
}
