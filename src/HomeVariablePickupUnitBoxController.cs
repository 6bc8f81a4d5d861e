/*
 * Places a row of monster thumbnails under anchors made from an ID array. Each thumbnail sits in a
 * player frame whose sprites are picked by attribute. SetCreateObjects creates the anchors, clears
 * earlier objects through ObjectDelete, then starts CreateObjectCoroutine. That coroutine builds
 * entries in index order and skips IDs of -1. Each built wrapper gets its own tk2dButton and
 * BoxCollider, and those buttons are collected in MonsterInfoButtons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HomeVariablePickupUnitBoxController : HomeVariableControllerBase
{
	/// <summary>
	/// Filled with each wrapper's button during creation and cleared in ObjectDelete before the
	/// base cleanup.
	/// </summary>
	private List<tk2dButton> MonsterInfoButtons;
	private int[] ID;
	private int[] Attribute;

	public HomeVariablePickupUnitBoxController(HomeVariableModel m, MonoBehaviour CoroutineObj)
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

	/// <summary>
	/// Creates the anchors, clears any earlier objects and starts building one thumbnail per ID;
	/// the arrays passed in are not stored.
	/// </summary>
	public void SetCreateObjects(int[] ID, int[] Attribute)
	{
		AnchorCreate(ID.Length, model.PlacementRevers, 40);
		ObjectDelete();
		CoroutineObject.StartCoroutine(CreateObjectCoroutine(ID, Attribute, delegate { }));
	}

	private IEnumerator CreateObjectCoroutine(int[] ID, int[] Attributes, Handler Finish)
	{
		GameObject thumbnailObj = null;
		GameObject frameObj = null;
		GameObject ViewObj = null;
		bool loop1 = true;
		bool loop2 = true;
		int i = 0;
		while (i < ID.Length)
		{
			if (ID[i] != -1)
			{
				loop1 = true;
				loop2 = true;
				// Both requests are issued together and awaited together; the frame's failure
				// callback also clears loop2, so a missing frame does not stall the wait.
				AbstractManager<MonsterFactory>.GetInstance().CreateThumbnail(ID[i], null, delegate(GameObject x)
				{
					thumbnailObj = x;
					loop1 = false;
				});
				AbstractManager<MonsterFactory>.GetInstance().CreatePlayerFrame(true, delegate(GameObject x)
				{
					frameObj = x;
					loop2 = false;
				}, delegate
				{
					loop2 = false;
				});
				while (loop1 || loop2)
				{
					yield return 0;
				}
				ViewObj = new GameObject();
				ViewObj.transform.localPosition = Vector3.zero;
				// Each part is attached only if it arrived; the thumbnail is first placed under
				// the wrapper, then moved under the frame's MonsterAnchor when a frame exists.
				if ((bool)thumbnailObj)
				{
					thumbnailObj.ChangeLayer(AnchorList[i].layer);
					thumbnailObj.transform.parent = ViewObj.transform;
					thumbnailObj.transform.localPosition = Vector3.zero;
				}
				if ((bool)frameObj)
				{
					frameObj.ChangeLayer(AnchorList[i].layer);
					frameObj.transform.parent = ViewObj.transform;
					frameObj.transform.localPosition = Vector3.zero;
					frameObj.transform.localScale = Vector3.one;
					PlayerUnitAttackFrameModel component = null;
					component = frameObj.GetComponent<PlayerUnitAttackFrameModel>();
					// Attributes[i] indexes both sprite name arrays, so it must be a valid index
					// into UnitDecoSpriteNames and UnitFrameSpriteNames.
					component.UnitDecoSprite.GetComponent<tk2dSprite>().SetSprite(component.UnitDecoSpriteNames[Attributes[i]]);
					component.UnitFrameSprite.GetComponent<tk2dSprite>().SetSprite(component.UnitFrameSpriteNames[Attributes[i]]);
					thumbnailObj.transform.parent = component.MonsterAnchor.transform;
					thumbnailObj.transform.localPosition = Vector3.zero;
					thumbnailObj.transform.localScale = Vector3.one;
					// The frame's own button and collider are turned off so that input reaches the
					// wrapper's button added below.
					frameObj.GetComponent<tk2dButton>().enabled = false;
					frameObj.GetComponent<BoxCollider>().enabled = false;
				}
				ViewObj.transform.parent = AnchorList[i].transform;
				ViewObj.transform.localPosition = Vector3.zero;
				ViewObj.ChangeLayer(AnchorList[i].layer);
				ViewObject.Add(new VariableObjectStatus());
				ViewObject[ViewObject.Count - 1].VariableObject = ViewObj;
				MonsterInfoButtons.Add(ViewObj.AddComponent<tk2dButton>());
				ViewObj.AddComponent<BoxCollider>();
			}
			int num = i + 1;
			i = num;
		}
		Finish();
	}
}
