/*
 * Shows joined passive skills as a list of tappable cells. Unlike the other lists it builds
 * everything synchronously: SetCreateObjects stores the array, creates anchors and one view object
 * with a button and collider per anchor, then calls Finish before returning. Each button's press
 * carries an entry's AddID and its hold carries its SkillID. ActiveUpdate starts or moves skill
 * thumbnails and rewrites those arguments for the entry now shown at each visible anchor.
 */
using System.Collections.Generic;
using UnityEngine;
public class HomeVariableJoin02ViewController : HomeVariableControllerBase
{
	/// <summary>
	/// Buttons in creation order, parallel to the view objects; cleared in ObjectDelete before the
	/// base teardown.
	/// </summary>
	private List<tk2dButton> MonsterInfoButtons;

	private JoinPassiveSkillInfo[] Infos;

	public HomeVariableJoin02ViewController(HomeVariableModel m, MonoBehaviour CoroutineObj)
		: base(m, CoroutineObj)
	{
		MonsterInfoButtons = new List<tk2dButton>();
		SetActiveCheckCamera(AbstractManager<WindowManager>.GetInstance().GetInnerCamera());
	}

	public override void ObjectDelete()
	{
		if (MonsterInfoButtons != null)
		{
			MonsterInfoButtons.Clear();
		}
		base.ObjectDelete();
	}

	public void SetCreateObjects(JoinPassiveSkillInfo[] Infos, bool GraphicReflesh, Handler Finish)
	{
		GraphicRefleshCoroutine(Infos, GraphicReflesh, Finish);
	}

	private void GraphicRefleshCoroutine(JoinPassiveSkillInfo[] Infos, bool GraphicReflesh, Handler Finish)
	{
		this.Infos = Infos;
		SetGraphicReflash(GraphicReflesh);
		if (GraphicReflesh)
		{
			SetViewCount(Infos.Length);
			if (AnchorList == null)
			{
				AnchorCreate(Infos.Length, model.PlacementRevers, 20);
				// Runs without yielding, so the views exist before AddButtons and ActiveUpdate.
				InitCreateCoroutine(Infos);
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

	private void InitCreateCoroutine(JoinPassiveSkillInfo[] Infos)
	{
		for (int i = 0; i < AnchorList.Count; i++)
		{
			GameObject ViewObj = new GameObject();
			ViewObj.transform.parent = AnchorList[i].transform;
			ViewObj.transform.localPosition = Vector3.zero;
			ViewObj.transform.localScale = Vector3.one;
			ViewObj.ChangeLayer(AnchorList[i].layer);
			ViewObject.Add(new VariableObjectStatus());
			ViewObject[ViewObject.Count - 1].VariableObject = ViewObj;
			MonsterInfoButtons.Add(ViewObj.AddComponent<tk2dButton>());
			BoxCollider col = ViewObj.AddComponent<BoxCollider>();
			col.center = new Vector3(0f, 0f, -10f);
			HomeInnerTransitionModel TransModel = new HomeInnerTransitionModel();
			TransModel.Button = MonsterInfoButtons[MonsterInfoButtons.Count - 1];
			TransModel.DownStateID = 0;
			TransModel.DownType = HomeFactory.HomeScreenType.none;
			TransModel.DownButtonSpecialCommandID = 79;
			// When there are more anchors than entries, the extra cells get null arguments here.
			if (i < Infos.Length)
			{
				TransModel.DownButtonSpecialArguments = new int[1] { Infos[i].AddID };
				TransModel.HoldButtonSpecialArguments = new int[1] { Infos[i].SkillID };
			}
			else
			{
				TransModel.DownButtonSpecialArguments = null;
				TransModel.HoldButtonSpecialArguments = null;
			}
			TransModel.HoldStateID = 0;
			TransModel.HoldType = HomeFactory.HomeScreenType.none;
			// Press issues command 79 with AddID and hold issues command 81 with SkillID.
			TransModel.HoldButtonSpecialCommandID = 81;
			ViewObject[ViewObject.Count - 1].TransModel.Add(TransModel);
		}
	}

	private void CreateObjectThumbnail(JoinPassiveSkillInfo[] Infos)
	{
		// Returns before any anchor work when no data has been set yet.
		if (Infos == null)
		{
			return;
		}
		for (int i = 0; i < AnchorPositionList.Count; i++)
		{
			if (!AnchorPositionList[i].GetActive)
			{
				continue;
			}
			int ActiveID = AnchorPositionList[i].AnchorID;
			VariableObjectStatus vo = ViewObject[ActiveID];
			// SkillID -1 skips the thumbnail, but the button arguments below are still rewritten.
			if (Infos[i].SkillID != -1)
			{
				if (AnchorPositionList[i].ThumbnailLoadCoroutine == null && !AnchorPositionList[i].SetObject)
				{
					AnchorPositionList[i].SetCoroutineData(CoroutineObject.StartCoroutine(ThumbnailLoadCoroutine_PassiveSkill(AnchorPositionList[i], vo, Infos[i].SkillID)));
				}
				else if (AnchorPositionList[i].ThumbnailLoadCoroutine == null && AnchorPositionList[i].ChengeAnchorFlg)
				{
					// The whole view object is handed over, since these cells have no separate
					// thumb sprite.
					AnchorPositionList[i].AnchorChenge(vo.VariableObject);
				}
			}
			HomeInnerTransitionModel TrModel = vo.TransModel[0];
			// Rewritten on every update because a pooled view may now show a different skill
			// entry.
			TrModel.DownButtonSpecialArguments = new int[1] { Infos[i].AddID };
			TrModel.HoldButtonSpecialArguments = new int[1] { Infos[i].SkillID };
		}
	}

	public override void ActiveUpdate(float minX = 0f, float maxX = 1f, float minY = 0f, float maxY = 1f)
	{
		base.ActiveUpdate(minX, maxX, minY, maxY);
		CreateObjectThumbnail(Infos);
	}
}
