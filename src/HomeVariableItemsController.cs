/*
 * Lists possessed items in a grid, each cell holding an items-base panel with an item frame and a
 * thumbnail sprite. SetCreateObjects stores the array, and on a graphic refresh a coroutine builds
 * anchors and one pooled view object per anchor, yielding until both prefabs of each cell exist.
 * ActiveUpdate runs the base update, then loads or moves item thumbnails and writes name,
 * description, count and rarity stars into each visible cell. Anchor position i reads Items[i];
 * its AnchorID selects the view object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class HomeVariableItemsController : HomeVariableControllerBase
{
	/// <summary>
	/// Kept between calls so ActiveUpdate, which takes no data, can refresh with the latest array.
	/// </summary>
	private ItemPossessionInfo[] Items;

	public HomeVariableItemsController(HomeVariableModel m, MonoBehaviour CoroutineObj)
		: base(m, CoroutineObj)
	{
		SetActiveCheckCamera(AbstractManager<WindowManager>.GetInstance().GetInnerCamera());
	}

	public void SetCreateObjects(ItemPossessionInfo[] Items, bool GraphicReflesh, Handler Finish)
	{
		CoroutineObject.StartCoroutine(GraphicRefleshCoroutine(Items, GraphicReflesh, Finish));
	}

	private IEnumerator GraphicRefleshCoroutine(ItemPossessionInfo[] Items, bool GraphicReflesh, Handler Finish)
	{
		this.Items = Items;
		if (GraphicReflesh)
		{
			SetViewCount(Items.Length);
			if (AnchorList == null)
			{
				AnchorCreate(Items.Length, model.PlacementRevers, 10);
				// The callback clears loop; yielding each frame holds this coroutine until every
				// view object exists.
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

	/// <summary>
	/// Builds one view object per anchor, each waiting for the items-base panel and the item frame
	/// to arrive from their factories.
	/// </summary>
	private IEnumerator InitCreateCoroutine(Handler Finish)
	{
		ViewObject.Clear();
		GameObject ItemsBase = null;
		GameObject ItemsFrame = null;
		GameObject ViewObj = null;
		bool Creating2 = false;
		bool Creating3 = false;
		ItemFrameModel l_FrameModel = null;
		for (int i = 0; i < AnchorList.Count; i++)
		{
			Creating2 = true;
			AbstractManager<HomeFactory>.GetInstance().CreatePartsObjectModel(HomePartsPfefabsModel.PartsName.ItemsBase, delegate(GameObject o)
			{
				ItemsBase = o;
				Creating2 = false;
			});
			Creating3 = true;
			AbstractManager<ItemGraphicFactory>.GetInstance().CreateItemFrame(delegate(GameObject o)
			{
				ItemsFrame = o;
				Creating3 = false;
			});
			// Yields until both factory callbacks for this cell have fired.
			while (Creating2 || Creating3)
			{
				yield return 0;
			}
			ViewObj = new GameObject();
			ViewObj.transform.localPosition = Vector3.zero;
			GameObject ThumbObject = new GameObject();
			ThumbObject.AddComponent<tk2dSprite>();
			ThumbObject.transform.parent = ViewObj.transform;
			HomeItemsBaseModel panel = null;
			if (ItemsBase != null)
			{
				panel = ItemsBase.GetComponent<HomeItemsBaseModel>();
				ItemsBase.transform.parent = ViewObj.transform;
				ItemsBase.transform.localPosition = Vector3.zero;
				ItemsBase.transform.localScale = Vector3.one;
			}
			if (ItemsFrame != null)
			{
				ItemsFrame.ChangeLayer(AnchorList[i].layer);
				// The frame sits under the panel's ItemAnchor rather than directly under ViewObj,
				// so it follows that anchor's placement.
				ItemsFrame.transform.parent = panel.ItemAnchor.transform;
				ItemsFrame.transform.localPosition = new Vector3(0f, 0f, 0f);
				ItemsFrame.transform.localScale = Vector3.one;
				l_FrameModel = ItemsFrame.GetComponent<ItemFrameModel>();
			}
			ViewObj.transform.parent = AnchorList[i].transform;
			ViewObj.transform.localScale = Vector3.one;
			ViewObj.transform.localPosition = Vector3.zero;
			ViewObj.ChangeLayer(AnchorList[i].layer);
			ViewObject.Add(new VariableObjectStatus());
			ViewObject[ViewObject.Count - 1].VariableObject = ViewObj;
			ViewObject[ViewObject.Count - 1].ItemsModel = panel;
			ViewObject[ViewObject.Count - 1].ItemFrameModel = l_FrameModel;
			ViewObject[ViewObject.Count - 1].ThumbObject = ThumbObject;
		}
		Finish();
	}

	/// <summary>
	/// Same three cases as the unit lists: start the first load, move a finished sprite when the
	/// anchor changed, or show the dummy item thumbnail while a load still runs.
	/// </summary>
	private void CreateObjectThumbnail(ItemPossessionInfo[] Items)
	{
		for (int i = 0; i < AnchorPositionList.Count; i++)
		{
			if (!AnchorPositionList[i].GetActive)
			{
				continue;
			}
			int ActiveID = AnchorPositionList[i].AnchorID;
			VariableObjectStatus vObject = ViewObject[ActiveID];
			if (Items[i].BaseStatus.GraphicID != -1)
			{
				if (AnchorPositionList[i].ThumbnailLoadCoroutine == null && !AnchorPositionList[i].SetObject)
				{
					AnchorPositionList[i].SetCoroutineData(CoroutineObject.StartCoroutine(ThumbnailLoadCoroutine_Item(AnchorPositionList[i], Items[i].BaseStatus.GraphicID)));
				}
				else if (AnchorPositionList[i].ThumbnailLoadCoroutine == null && AnchorPositionList[i].ChengeAnchorFlg)
				{
					if (vObject.ThumbObject != null)
					{
						AnchorPositionList[i].AnchorChenge(vObject.ThumbObject.GetComponent<tk2dSprite>());
						// SetThumbID tracks the data index owning this view's sprite; the previous
						// owner is told its anchor change is finished.
						if (vObject.SetThumbID != i && vObject.SetThumbID != -1)
						{
							AnchorPositionList[vObject.SetThumbID].ChengeAnchorFinish();
						}
						vObject.SetThumbID = i;
					}
				}
				else if (AnchorPositionList[i].ChengeAnchorFlg && vObject.ThumbObject != null)
				{
					tk2dSprite thumb = vObject.ThumbObject.GetComponent<tk2dSprite>();
					tk2dSpriteCollectionData Collection;
					string ThumbName;
					AbstractManager<ItemGraphicFactory>.GetInstance().GetDummyItemThumbnail(out Collection, out ThumbName);
					thumb.SetSprite(Collection, ThumbName);
				}
			}
		}
	}

	/// <summary>
	/// Writes the same value into every label of each text array, so panels with several copies of
	/// a label stay in step.
	/// </summary>
	private void ObjectViewRefresh(ItemPossessionInfo[] Items)
	{
		for (int i = 0; i < AnchorPositionList.Count; i++)
		{
			if (!AnchorPositionList[i].GetActive)
			{
				continue;
			}
			int ActiveID = AnchorPositionList[i].AnchorID;
			if (ActiveID != -1)
			{
				HomeItemsBaseModel io = ViewObject[ActiveID].ItemsModel;
				for (int j = 0; j < io.NameText.Length; j++)
				{
					io.NameText[j].text = Items[i].BaseStatus.Name;
				}
				for (int k = 0; k < io.DescriptionText.Length; k++)
				{
					io.DescriptionText[k].text = Items[i].BaseStatus.Description;
				}
				for (int l = 0; l < io.ItemCountText.Length; l++)
				{
					io.ItemCountText[l].text = Items[i].ItemCount.ToString();
				}
				ItemFrameModel ifo = ViewObject[ActiveID].ItemFrameModel;
				for (int m = 0; m < ifo.RareStarObjects.Length; m++)
				{
					// At most one star is active: Rarity 3 turns on RareStarObjects[2] and turns
					// the rest off, while a rarity outside 1..Length leaves every star off.
					ifo.RareStarObjects[m].SetActive(m == Items[i].BaseStatus.Rarity - 1);
				}
			}
		}
	}

	/// <summary>
	/// The base update runs first, then thumbnails, then the text and star refresh.
	/// </summary>
	public override void ActiveUpdate(float minX = 0f, float maxX = 1f, float minY = 0f, float maxY = 1f)
	{
		base.ActiveUpdate(minX, maxX, minY, maxY);
		CreateObjectThumbnail(Items);
		ObjectViewRefresh(Items);
	}
}
