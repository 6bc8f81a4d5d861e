/*
 * Builds and refreshes a scrolling list of present mail plates from an array of MailInfo entries.
 * CreatePresentPanel starts GraphicRefleshCoroutine, which stores the array and, on the first
 * graphic refresh, creates anchors. It then waits for InitCreateCoroutine to attach one plate per
 * anchor, adds buttons and runs ActiveUpdate. ActiveUpdate lets the base class update visibility
 * first. It then arms each visible plate's button with its mail ID and fills in the received and
 * unread markers, the date and the title. The infos field carries the data between these steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HomeVariablePresentController : HomeVariableControllerBase
{
	/// <summary>
	/// Latest mail array; ActiveUpdate reads it by anchor position index.
	/// </summary>
	private MailInfo[] infos;

	public HomeVariablePresentController(HomeVariableModel m, MonoBehaviour CoroutineObj)
		: base(m, CoroutineObj)
	{
		SetActiveCheckCamera(AbstractManager<WindowManager>.GetInstance().GetInnerCamera());
	}

	public void CreatePresentPanel(MailInfo[] infos, bool GraphicRefresh, Handler Finish)
	{
		CoroutineObject.StartCoroutine(GraphicRefleshCoroutine(infos, GraphicRefresh, Finish));
	}

	private IEnumerator GraphicRefleshCoroutine(MailInfo[] infos, bool GraphicReflesh, Handler Finish)
	{
		this.infos = infos;
		if (GraphicReflesh)
		{
			SetViewCount(infos.Length);
			// A null AnchorList marks the first build; afterwards only buttons are re-added and
			// the stored infos replaced.
			if (AnchorList == null)
			{
				AnchorCreate(infos.Length, model.PlacementRevers, 40);
				bool loop = true;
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
		ViewObject.Clear();
		GameObject obj2 = null;
		bool loop2 = false;
		int i = 0;
		while (i < AnchorList.Count)
		{
			loop2 = true;
			// Plates are created one at a time in anchor order and, unlike the other lists, are
			// parented straight to the anchor with no wrapper object.
			AbstractManager<HomeFactory>.GetInstance().CreatePartsObjectModel(HomePartsPfefabsModel.PartsName.PresentMailPanel, delegate(GameObject b)
			{
				obj2 = b;
				loop2 = false;
			});
			while (loop2)
			{
				yield return 0;
			}
			HomeMailPlateModel element = null;
			if (obj2 != null)
			{
				element = obj2.GetComponent<HomeMailPlateModel>();
				obj2.transform.parent = AnchorList[i].transform;
				obj2.transform.localPosition = Vector3.zero;
				obj2.transform.localScale = Vector3.one;
				obj2.ChangeLayer(AnchorList[i].layer);
			}
			ViewObject.Add(new VariableObjectStatus());
			ViewObject[ViewObject.Count - 1].VariableObject = obj2;
			ViewObject[ViewObject.Count - 1].MailPlateModel = element;
			// The button gets the inner camera and an ExtraView transition with a special command,
			// and it stays disabled until a mail ID is assigned.
			element.Button.viewCamera = AbstractManager<WindowManager>.GetInstance().GetInnerCamera();
			HomeInnerTransitionModel tModel = new HomeInnerTransitionModel();
			tModel.Button = element.Button;
			tModel.DownType = HomeFactory.HomeScreenType.ExtraView;
			tModel.DownStateID = 35;
			tModel.DownSoundID = 2;
			tModel.DownButtonSpecialCommandID = 78;
			tModel.DownButtonSpecialArguments = null;
			element.Button.enabled = false;
			ViewObject[ViewObject.Count - 1].TransModel.Add(tModel);
			i++;
		}
		Finish();
	}

	private void CreateObjectThumbnail(MailInfo[] infos)
	{
		for (int i = 0; i < AnchorPositionList.Count; i++)
		{
			if (AnchorPositionList[i].GetActive)
			{
				int anchorID = AnchorPositionList[i].AnchorID;
				VariableObjectStatus variableObjectStatus = ViewObject[anchorID];
				// The mail ID is the button's only argument; the position index picks the MailInfo
				// while AnchorID picks the plate.
				variableObjectStatus.TransModel[0].DownButtonSpecialArguments = new int[1] { infos[i].ID };
				variableObjectStatus.TransModel[0].Button.enabled = true;
			}
		}
	}

	private void ObjectViewRefresh(MailInfo[] infos)
	{
		for (int i = 0; i < AnchorPositionList.Count; i++)
		{
			if (AnchorPositionList[i].GetActive)
			{
				int anchorID = AnchorPositionList[i].AnchorID;
				// Positions whose AnchorID is -1 have no plate and are skipped.
				if (anchorID != -1)
				{
					HomeMailPlateModel mailPlateModel = ViewObject[anchorID].MailPlateModel;
					// AleadyReceived may be absent on the plate and is toggled only when present,
					// following YetReceipt.
					if (mailPlateModel.AleadyReceived != null)
					{
						mailPlateModel.AleadyReceived.SetActive(infos[i].YetReceipt);
					}
					mailPlateModel.Unread.SetActive(infos[i].Unread);
					// Every DayText and Title entry receives the same string, keeping all copies
					// in step.
					for (int j = 0; j < mailPlateModel.DayText.Length; j++)
					{
						mailPlateModel.DayText[j].text = infos[i].DateTime;
					}
					for (int j = 0; j < mailPlateModel.Title.Length; j++)
					{
						mailPlateModel.Title[j].text = infos[i].Title;
					}
				}
			}
		}
	}

	public override void ActiveUpdate(float minX = 0f, float maxX = 1f, float minY = 0f, float maxY = 1f)
	{
		// The base update must come first so the active positions and AnchorIDs used below are
		// current.
		base.ActiveUpdate(minX, maxX, minY, maxY);
		CreateObjectThumbnail(infos);
		ObjectViewRefresh(infos);
	}
}
