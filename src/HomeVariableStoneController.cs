//-----------------------------------------------
// 宝石交換所盤面
//-----------------------------------------------
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Board of purchasable stone products. CreatePanels stores the product list and builds one plate
/// per product on the first refresh; ActiveUpdate then fills the visible plates.
/// </summary>
public class HomeVariableStoneController : HomeVariableControllerBase
{
	/// <summary>
	/// Product list from the last CreatePanels call, read by ActiveUpdate.
	/// </summary>
	CProductList[] productList;

	public HomeVariableStoneController(HomeVariableModel m,MonoBehaviour CoroutineObj)
		:base(m,CoroutineObj)
	{
		SetActiveCheckCamera(AbstractManager<WindowManager>.GetInstance().GetInnerCamera());
	}
	
	public void CreatePanels(CProductList[] pList, bool refresh, Handler Finish)
	{
		CoroutineObject.StartCoroutine(RefreshCoroutine(pList, refresh,Finish));
	}
	
	private IEnumerator RefreshCoroutine(CProductList[] pList, bool refresh, Handler Finish)
	{
		productList = pList;
		int count = productList.Length;

		SetGraphicReflash(refresh);
		
		//描画更新があった場合のみ更新する
		//表示アイテムが変わった際のみ描画を更新する
		if (refresh)
		{
			//表示数の登録
			SetViewCount(count);
			
			//初めての場合、グラフィックを生成して登録する
			if(AnchorList == null)
			{
				// Creates one anchor per product, passing the count as both the first and last
				// argument, with reversed placement off.
				AnchorCreate(count, false, count);
				
				//各パーツの生成
				bool loop = true;
				CoroutineObject.StartCoroutine(InitCreateCoroutine(
					new Handler(delegate()
				{
					loop = false;
				}
				)
					));
				// Polled once per frame until InitCreateCoroutine reports that every plate has
				// been built.
				while (loop)
				{
					yield return 0;
				}
				
				AddButtons();
				
				//アクティブ初期化
				ActiveUpdate();
			}
			else
			{
				AddButtons();
			}
		}
		
		// Called even when refresh is false.
		Finish();

		yield break;
	}
	
	private IEnumerator InitCreateCoroutine(Handler Finish)
	{
		ViewObject.Clear();
		
		bool loop = true;
		GameObject plate = null;
		for (int i = 0; i < AnchorList.Count; ++i)
		{
			loop = true;
			// Plates are requested one at a time, and each request is awaited before the next one
			// starts.
			AbstractManager<HomeFactory>.GetInstance().CreatePartsObjectModel(
				HomePartsPfefabsModel.PartsName.StonePlate,
				delegate(GameObject obj)
			{
				plate = obj;
				loop = false;
			}
			);
			
			while (loop)
			{
				yield return 0;
			}
			
			HomeStonePlateModel model = null;
			
			if(plate != null)
			{
				model = plate.GetComponent<HomeStonePlateModel>();

				plate.transform.parent = AnchorList[i].transform;
				plate.transform.localPosition = Vector3.zero;
				plate.transform.localScale = Vector3.one;
				plate.ChangeLayer(AnchorList[i].layer);
			}
			
			// A status is added even for a missing plate so that ViewObject indices stay aligned
			// with the anchors; such a status gets no transition model.
			ViewObject.Add(new VariableObjectStatus());
			ViewObject[ViewObject.Count - 1].VariableObject = plate;
			ViewObject[ViewObject.Count - 1].StonePlateModel = model;
			if (model == null)
			{
				continue;
			}

			model.Button.viewCamera = AbstractManager<WindowManager>.GetInstance().GetInnerCamera();
			
			HomeInnerTransitionModel tModel = new HomeInnerTransitionModel();
			
			tModel.Button = model.Button;
			tModel.DownType = HomeFactory.HomeScreenType.none;
			tModel.DownStateID = -1;
			tModel.DownButtonSpecialCommandID = (int)ButtonSpecialCmmandID.ID.speStonePurchase;
			tModel.DownSoundID = (int)TouchSoundID.ID.VALID;
			// A tap runs the purchase command with the product index as its argument.
			tModel.DownButtonSpecialArguments = new int[]{ i };
			
			model.Button.enabled = true;
			ViewObject[ViewObject.Count - 1].TransModel.Add(tModel);
		}
		
		Finish();
		
		yield break;
	}
	
	void ObjectViewRefresh(CProductList[] pList)
	{
		for (int i = 0; i < AnchorPositionList.Count; i++)
		{
			if (AnchorPositionList[i].GetActive)
			{
				int anchorID = AnchorPositionList[i].AnchorID;
				
				if (anchorID != -1)
				{
					HomeStonePlateModel modelData = ViewObject[anchorID].StonePlateModel;
					// Slots without a plate model are skipped, since they have no TransModel[0].
					if (modelData == null)
					{
						continue;
					}
					HomeInnerTransitionModel tModel = ViewObject[anchorID].TransModel[0];
					
					// Text is written only for positions inside pList, while the sprite and
					// argument below are set for every bound position.
					if(i < pList.Length)
					{
						modelData.ProductName.text = pList[i].Name;
						// The bonus plate with the tip text shows only when Tips differs from
						// string.Empty.
						if (pList[i].Tips != string.Empty)
						{
							modelData.BonusPlate.SetActive(true);
							for (int j = 0; j < modelData.ProductDetail.Length; ++j)
							{
								modelData.ProductDetail[j].text = pList[i].Tips;
							}
						}
						else
						{
							modelData.BonusPlate.SetActive(false);
						}
						modelData.PliceText.text = "￥" + pList[i].Price;
					}
					
					// The sprite is chosen by position index, so SpriteNames needs an entry for
					// each position.
					modelData.StoneSprite.SetSprite(modelData.SpriteNames[i]);
					tModel.DownButtonSpecialArguments = new int[] { i };
				}
			}
		}
	}
	
	/// <summary>
	/// アクティブを変更したときに座標の再設定を行う
	/// </summary>
	public override void ActiveUpdate(float minX = 0, float maxX = 1, float minY = 0, float maxY = 1)
	{
		base.ActiveUpdate(minX, maxX, minY, maxY);
		
		// アクティブ状態からサムネイル生成など
		ObjectViewRefresh(productList);
		
		return;
	}
}
