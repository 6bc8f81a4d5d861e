/*
 * Builds and refreshes the shop board, with one panel per displayed ShopItemInfo.
 * CreateVariableObjects starts a coroutine that stores the item array. On the first refresh it
 * creates anchors and waits, frame by frame, until InitCreateCoroutine has built a panel, frames
 * and a transition model for every anchor. It then registers buttons and calls ActiveUpdate.
 * ActiveUpdate runs the base update, then CreateObjectThumbnail (thumbnails and tap/hold
 * arguments) and ObjectViewRefresh (texts and decorations); both read the stored array by anchor
 * position index and reach slots through ViewObject[AnchorID].
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HomeVariableShopController : HomeVariableControllerBase
{
	/// <summary>
	/// Item list from the latest CreateVariableObjects call. It is kept so the parameterless
	/// ActiveUpdate override can pass it to the thumbnail and text passes, which index it by anchor
	/// position.
	/// </summary>
	ShopItemInfo[] ItemInfoArray;
	
	/// <summary>
	/// Format for the remaining count on the bonus plate; ObjectViewRefresh fills {0} with
	/// ShopItemInfo.Remain.
	/// </summary>
	string RemainText = "残り {0}";
	
	public HomeVariableShopController(HomeVariableModel m, MonoBehaviour CoroutineObj)
		:base(m, CoroutineObj)
	{
		// Active checks use the window manager's inner camera, the same camera InitCreateCoroutine
		// assigns to each panel button.
		SetActiveCheckCamera(AbstractManager<WindowManager>.GetInstance().GetInnerCamera());
	}
	
	public void CreateVariableObjects(ShopItemInfo[] ItemInfoArray, bool refresh, Handler Finish)
	{
		// Runs asynchronously, so callers learn that the refresh has completed only through
		// Finish.
		CoroutineObject.StartCoroutine(GraphicRefleshCoroutine(ItemInfoArray, refresh, Finish));
	}
	
	private IEnumerator GraphicRefleshCoroutine(ShopItemInfo[] ItemInfoArray, bool GraphicReflesh, Handler Finish)
	{
		// Stored first so that ActiveUpdate, whether called below or later, reads the new array.
		this.ItemInfoArray = ItemInfoArray;
		
		SetGraphicReflash(GraphicReflesh);
		
		//表示アイテムが変わった際のみ描画を更新する
		if (GraphicReflesh)
		{
			//表示数の登録
			SetViewCount(ItemInfoArray.Length);
			
			//初めての場合、グラフィックを生成して登録する
			if(AnchorList == null)
			{
				//アンカーを生成
				AnchorCreate(ItemInfoArray.Length, model.PlacementRevers, 10);
				
				//各パーツの生成
				bool loop = true;
				// The child coroutine signals completion through this flag, and the loop below
				// polls it once per frame. AddButtons and ActiveUpdate therefore run only after
				// every anchor has its panel and transition model.
				CoroutineObject.StartCoroutine(InitCreateCoroutine(
					new Handler(delegate()
				{
					loop = false;
				}
				)
					));
				while (loop)
				{
					yield return 0;
				}
				
				// Buttons are registered only after creation, because each status's TransModel
				// list is filled inside InitCreateCoroutine.
				AddButtons();
				
				//アクティブ初期化
				ActiveUpdate();
			}
			//初めてでなければボタン更新
			else
			{
				// Existing slots are reused and only the button registration is redone; the views
				// pick up the stored array on the next ActiveUpdate call.
				AddButtons();
			}
		}
		
		// Called whether or not a refresh was requested, so with refresh false the call only
		// records the array and the flag.
		Finish();
		
		yield break;
	}
	
	/// <summary>
	/// Builds one view per anchor. It requests the shop panel, item frame, monster frame and rod
	/// frame together, waits until all four have answered, then nests them under a new root
	/// parented to the anchor. The result is appended to ViewObject, so ViewObject[k] belongs to
	/// AnchorList[k].
	/// </summary>
	private IEnumerator InitCreateCoroutine(Handler Finish)
	{
		//リストのクリア
		ViewObject.Clear();
		
		GameObject shopParts = null;
		GameObject item_Frame = null;
		GameObject monster_Frame = null;
		GameObject rod_Frame = null;
		GameObject ViewObj = null;
		
		bool loop1 = false;
		bool loop2 = false;
		bool loop3 = false;
		bool loop4 = false;
		
		ItemFrameModel l_FrameModel = null;
		PlayerUnitAttackFrameModel A_FrameModel = null;
		RodFrameModel R_FrameModel = null;

		for(int i = 0; i < AnchorList.Count; ++i)
		{
			// Each flag is raised before its request and cleared by the matching callback, so the
			// wait below covers callbacks that arrive in any order.
			loop1 = true;
			AbstractManager<HomeFactory>.GetInstance().CreatePartsObjectModel(
				HomePartsPfefabsModel.PartsName.ShopPanelParts,
				delegate(GameObject obj)
			{
				shopParts = obj;
				loop1 = false;
			}
			);
			
			loop2 = true;
			AbstractManager<ItemGraphicFactory>.GetInstance().CreateItemFrame(
				delegate(GameObject obj)
			{
				item_Frame = obj;
				loop2 = false;
			}
			);
			
			loop3 = true;
			// The second, parameterless callback also clears the flag, so the wait ends even when
			// no frame object is delivered.
			AbstractManager<MonsterFactory>.GetInstance().CreatePlayerFrame(true,
				delegate(GameObject obj)
			{
				monster_Frame = obj;
				loop3 = false;
			},
				delegate()
			{
				loop3 = false;
			});
			
			loop4 = true;
			AbstractManager<RodFactory>.GetInstance().CreateFrame(
				delegate(GameObject obj)
			{
				rod_Frame = obj;
				loop4 = false;
			},
				delegate()
			{
				loop4 = false;
			});
			
			// Yields one frame at a time until all four requests have answered.
			while (loop1 || loop2 || loop3 || loop4)
			{
				yield return 0;
			}
			
			// Root for this slot; it is placed at the origin now and reset again after it is
			// parented to the anchor.
			ViewObj = new GameObject();
			ViewObj.transform.localPosition = Vector3.zero;
			
			HomeVariableShopModel panel = null;
			//ショップパネル
			if(shopParts != null)
			{
				panel = shopParts.GetComponent<HomeVariableShopModel>();
				// The panel's GoodsAnchor becomes the parent of all three frames, so they move
				// with the panel.
				shopParts.transform.parent = ViewObj.transform;

				shopParts.transform.localPosition = Vector3.zero;
				shopParts.transform.localScale = Vector3.one;
			}
            //アイテム枠
            if (item_Frame != null)
            {
                // Each frame takes the anchor's layer, matching the layer given to the root below.
                item_Frame.ChangeLayer(AnchorList[i].layer);
                item_Frame.transform.parent = panel.GoodsAnchor.transform;
                item_Frame.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                item_Frame.transform.localScale = Vector3.one;
                l_FrameModel = item_Frame.GetComponent<ItemFrameModel>();
            }
			//モンスター枠
			if(monster_Frame != null)
			{
				monster_Frame.ChangeLayer(AnchorList[i].layer);
				monster_Frame.transform.parent = panel.GoodsAnchor.transform;
				monster_Frame.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
				monster_Frame.transform.localScale = Vector3.one;
				A_FrameModel = monster_Frame.GetComponent<PlayerUnitAttackFrameModel>();
				// The monster frame's own button and collider are switched off; the panel's Button
				// is the one wired into the transition model.
				monster_Frame.GetComponent<tk2dButton>().enabled = false;
				monster_Frame.GetComponent<BoxCollider>().enabled = false;
			}
			//竿枠
			if(rod_Frame != null)
			{
				rod_Frame.ChangeLayer(AnchorList[i].layer);
				rod_Frame.transform.parent = panel.GoodsAnchor.transform;
				rod_Frame.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
				rod_Frame.transform.localScale = Vector3.one;
				R_FrameModel = rod_Frame.GetComponent<RodFrameModel>();
				R_FrameModel.EquipObject.SetActive(false);
			}
			
			// Each slot gets an empty sprite object that CreateObjectThumbnail later fills or
			// swaps; it sits under the monster frame's MonsterAnchor when that frame exists.
			GameObject ThumbObject = new GameObject();
			ThumbObject.AddComponent<tk2dSprite>();
			if (A_FrameModel != null)
			{
				ThumbObject.transform.parent = A_FrameModel.MonsterAnchor.transform;
			}
			ViewObj.transform.parent = AnchorList[i].transform;
			ViewObj.transform.localScale = Vector3.one;
			ViewObj.transform.localPosition = Vector3.zero;
			ViewObj.ChangeLayer(AnchorList[i].layer);
			
			// Appended in anchor order, so the index here matches AnchorList[i].
			ViewObject.Add(new VariableObjectStatus());
			ViewObject[ViewObject.Count - 1].VariableObject = ViewObj;
			ViewObject[ViewObject.Count - 1].ShopModel = panel;
			ViewObject[ViewObject.Count - 1].ItemFrameModel = l_FrameModel;
			ViewObject[ViewObject.Count - 1].MonsterFrameModel = A_FrameModel;
			ViewObject[ViewObject.Count - 1].RodFrameInfo = R_FrameModel;
			ViewObject[ViewObject.Count - 1].ThumbObject = ThumbObject;
			
			
			panel.Button.viewCamera = AbstractManager<WindowManager>.GetInstance().GetInnerCamera();
			
			// A tap runs the exchange command. Its argument is null here and is set to the item
			// index in CreateObjectThumbnail, and hold stays at -1 until that method picks a
			// detail command for monsters or rods.
			HomeInnerTransitionModel tModel = new HomeInnerTransitionModel();
			tModel.Button = panel.Button;
			tModel.DownStateID = 0;
			tModel.DownType = HomeFactory.HomeScreenType.none;
			tModel.DownButtonSpecialCommandID = (int)ButtonSpecialCmmandID.ID.speSHOP_Exchange;
			tModel.DownButtonSpecialArguments = null;
			tModel.DownSoundID = (int)TouchSoundID.ID.VALID;
			tModel.HoldStateID = 0;
			tModel.HoldType = HomeFactory.HomeScreenType.none;
			tModel.HoldButtonSpecialCommandID = -1;
			tModel.HoldButtonSpecialArguments = null;
			
			ViewObject[ViewObject.Count - 1].TransModel.Add(tModel);
		}
		// Clears the flag that the waiting loop in GraphicRefleshCoroutine polls.
		Finish();
		yield break;
	}

	/// <summary>
	/// For each active position i that has a bound slot, manages the thumbnail for ItemInfoArray[i]
	/// on ViewObject[AnchorID] and rewires that slot's tap and hold to item i. Entries whose
	/// GraphicID is NONE are left untouched.
	/// </summary>
	void CreateObjectThumbnail(ShopItemInfo[] ItemInfoArray)
	{
		for (int i = 0; i < AnchorPositionList.Count; i++)
		{
			if (AnchorPositionList[i].GetActive)
			{
				int anchorID = AnchorPositionList[i].AnchorID;
				// -1 means no view slot is bound to this position.
				if (anchorID == -1)
				{
					continue;
				}
				VariableObjectStatus thumbStatus = ViewObject[anchorID];

				if (ItemInfoArray[i].GraphicID != (int)ItemGraphicIdMasterID.ID.NONE)
				{
                    //グラフィック作成
					if (AnchorPositionList[i].ThumbnailLoadCoroutine == null && !AnchorPositionList[i].SetObject)
					{
						// First visit: no load is running and nothing has been set, so a load
						// coroutine is started and stored on the position. Storing it keeps this
						// branch from starting a second load.
						AnchorPositionList[i].SetCoroutineData(CoroutineObject.StartCoroutine(
							ThumbnailLoadCoroutine_Item3(
							AnchorPositionList[i],
							ItemInfoArray[i].CategoryId,
							ItemInfoArray[i].MasterId)
							));
					}
                    //アンカー変更
					else if (AnchorPositionList[i].ThumbnailLoadCoroutine == null && AnchorPositionList[i].ChengeAnchorFlg)
					{
                        // The load has finished but the position was rebound, so the loaded
                        // graphic is moved onto thumbStatus. Example: if the slot last showed
                        // position 3 and now shows 7, position 3 is told its move finished and
                        // SetThumbID becomes 7.
                        AnchorPositionList[i].AnchorChenge(ItemInfoArray[i].CategoryId,thumbStatus);
						//変更前のものが違うIDだったらサムネイルのアクティブを更新する
						if (thumbStatus.SetThumbID != i && thumbStatus.SetThumbID != -1)
						{
							AnchorPositionList[thumbStatus.SetThumbID].ChengeAnchorFinish();
						}
						thumbStatus.SetThumbID = i;			
					}
                    //ダミー作成
					else if (AnchorPositionList[i].ChengeAnchorFlg && thumbStatus.ThumbObject != null)
					{
						// Reached only while a load coroutine is still running with a pending
						// move, because the branch above takes the finished case. Only the monster
						// case puts a dummy sprite into the slot.
						tk2dSprite thumb = thumbStatus.ThumbObject.GetComponent<tk2dSprite>();
						if (ItemInfoArray[i].CategoryId == (int)SelectListController.CategoryType.MONSTER)
						{
							MonsterThumbnailGraphicModel modelData = AbstractManager<MonsterFactory>.GetInstance().GetDummyThumbnailModel();
							thumb.SetSprite(modelData.Collection, modelData.ThumbnailGraphicName);
						}
						else if (ItemInfoArray[i].CategoryId == (int)SelectListController.CategoryType.ROD)
						{
							tk2dSpriteCollectionData dummyCollection;
							string dummySpriteName;
							AbstractManager<RodFactory>.GetInstance().GetDummyItemThumbnail(out dummyCollection, out dummySpriteName);
						}
						else
						{	
							tk2dSpriteCollectionData dummyCollection;
							string dummySpriteName;
							AbstractManager<ItemGraphicFactory>.GetInstance().GetDummyItemThumbnail(out dummyCollection, out dummySpriteName);
						}
					}

					// TransModel[0] is the model created in InitCreateCoroutine; the tap argument
					// becomes this position's index into ItemInfoArray.
					HomeInnerTransitionModel tModel = thumbStatus.TransModel[0];
					tModel.DownButtonSpecialArguments = new int[]{ i };

				    //长按显示指定类型详细信息
                    if (ItemInfoArray[i].CategoryId == (int)SelectListController.CategoryType.MONSTER)
					{
						tModel.HoldButtonSpecialCommandID = (int)ButtonSpecialCmmandID.ID.speDetailMonster;
						tModel.HoldButtonSpecialArguments = new int[] { ItemInfoArray[i].MasterId };
						tModel.HoldSoundID = (int)TouchSoundID.ID.INFO;
					}
					else if (ItemInfoArray[i].CategoryId == (int)SelectListController.CategoryType.ROD)
					{
						tModel.HoldButtonSpecialCommandID = (int)ButtonSpecialCmmandID.ID.speDetailRod;
						tModel.HoldButtonSpecialArguments = new int[] { ItemInfoArray[i].MasterId };
						tModel.HoldSoundID = (int)TouchSoundID.ID.INFO;
					}
                    //HOLDなし
					else
					{
						// Other categories clear any hold command left from the item that
						// previously occupied this slot.
						tModel.HoldButtonSpecialCommandID = -1;
						tModel.HoldSoundID = -1;
						tModel.HoldButtonSpecialArguments = null;
					}
				}
			}
		}
	}

	/// <summary>
	/// Writes per-item state into the panel of each bound slot: the availability filter, name,
	/// price, remaining count, currency icon, category frame decoration and time limit.
	/// </summary>
	void ObjectViewRefresh(ShopItemInfo[] ItemInfoArray)
	{
		for (int i = 0; i < AnchorPositionList.Count; i++)
		{
			if (AnchorPositionList[i].GetActive)
			{
				int anchorID = AnchorPositionList[i].AnchorID;

				if (anchorID != -1)
				{
					VariableObjectStatus thumbStatus = ViewObject[anchorID];
					HomeVariableShopModel sModel = ViewObject[anchorID].ShopModel;

                    //交換可能なら非表示にする
					if(AbstractManager<ShopManager>.GetInstance().CalculateExchangeMax(i) > 0)
					{
						sModel.Filter.SetActive(false);
					}
					else
					{
						sModel.Filter.SetActive(true);
					}
					for(int j = 0; j < sModel.GoodsTexts.Length; ++j)
					{
						sModel.GoodsTexts[j].text = ItemInfoArray[i].ItemName;
					}
					sModel.PriceText.text = ItemInfoArray[i].Spend.ToString();
					// A nonzero LimitCount shows the bonus plate with the remaining count; zero
					// hides the plate.
					if(ItemInfoArray[i].LimitCount != 0)
					{
						sModel.BonusPlate.SetActive(true);
						for(int j = 0; j < sModel.BonusTexts.Length; ++j)
						{
							sModel.BonusTexts[j].text = string.Format(RemainText, ItemInfoArray[i].Remain);
						}
					}
					else
					{
						sModel.BonusPlate.SetActive(false);
					}
					
					// Stone hides the icon, while Bonds and Priestess pick SpriteNames[0] and
					// SpriteNames[1]; any other shop type leaves the icon as it was.
					switch(AbstractManager<ShopManager>.GetInstance().NowShopType)
					{
					case ShopManager.ShopType.Stone:
						sModel.Icon.gameObject.SetActive(false);
						break;
					case ShopManager.ShopType.Bonds:
						sModel.Icon.SetSprite(sModel.Icon.GetSpriteIdByName(sModel.SpriteNames[0]));
						break;
					case ShopManager.ShopType.Priestess:
						sModel.Icon.SetSprite(sModel.Icon.GetSpriteIdByName(sModel.SpriteNames[1]));
						break;
					}
					
					//描画の更新
					if (ItemInfoArray[i].CategoryId == (int)SelectListController.CategoryType.MONSTER)
					{
						//各ステータス
						df_MonsterStatus mStatus = AbstractManager<MonsterDefineManager>.GetInstance().GetMonsterStatus(ItemInfoArray[i].MasterId);
						//フレーム取得
						thumbStatus.MonsterFrameModel.UnitFrameSprite.GetComponent<tk2dSprite>().SetSprite(thumbStatus.MonsterFrameModel.UnitFrameSpriteNames[mStatus.Attribute]);
						// Both the frame and the decoration sprite arrays are indexed directly by
						// the monster's Attribute value.
						thumbStatus.MonsterFrameModel.UnitDecoSprite.GetComponent<tk2dSprite>().SetSprite(thumbStatus.MonsterFrameModel.UnitDecoSpriteNames[mStatus.Attribute]);
					}
					else if (ItemInfoArray[i].CategoryId == (int)SelectListController.CategoryType.ROD)
					{
						RodStatus rStatus = AbstractManager<RodDefineManager>.GetInstance().GetRodStatus(ItemInfoArray[i].MasterId);
						
						// The element sprite is hidden for NONE and for attribute value 5; any
						// other value indexes ElementSpriteName.
						if (rStatus.RodAttribute == (int)ElementIndex.Element.NONE ||
							rStatus.RodAttribute == 5)
						{
							thumbStatus.RodFrameInfo.FrameElement.Sprite.gameObject.SetActive(false);
						}
						else
						{
							thumbStatus.RodFrameInfo.FrameElement.Sprite.gameObject.SetActive(true);
							string AttributeTexName = thumbStatus.RodFrameInfo.FrameElement.ElementSpriteName[rStatus.RodAttribute];
							thumbStatus.RodFrameInfo.FrameElement.Sprite.SetSprite(AttributeTexName);
						}
					}
					else
					{
						ItemInfoModelBase itemBase = AbstractManager<ItemDefineManager>.GetInstance().GetItemInfo(ItemInfoArray[i].CategoryId, ItemInfoArray[i].MasterId);

						// Activates only the star at index Rarity - 1: Rarity 3 shows index 2
						// alone, and Rarity 0 shows none.
						for (int j = 0; j < thumbStatus.ItemFrameModel.RareStarObjects.Length; ++j)
						{
							thumbStatus.ItemFrameModel.RareStarObjects[j].SetActive(j == (itemBase.Rarity - 1));
						}
						
					}

					// The time limit shows when ClosedTime.Days is 30 or less: 12 days shows the
					// limit text, while 45 days hides the root.
					if(ItemInfoArray[i].ClosedTime.Days <= 30)
					{
						sModel.TimeLimitRoot.SetActive(true);
						for(int j = 0; j < sModel.TimeLimitText.Length; ++j)
						{
							sModel.TimeLimitText[j].text = ItemInfoArray[i].GetLimitTimeText();
						}
					}
					else
					{
						sModel.TimeLimitRoot.SetActive(false);
					}

				}
			}
		}
	}
	
	/// <summary>
	/// Runs the base update first, then the thumbnail and text passes; both passes read the active
	/// flags and AnchorIDs in AnchorPositionList.
	/// </summary>
	public override void ActiveUpdate(float minX = 0, float maxX = 1, float minY = 0, float maxY = 1)
	{
		base.ActiveUpdate(minX, maxX, minY, maxY);
		
		// アクティブ状態からサムネイル生成など
		CreateObjectThumbnail(ItemInfoArray);
		ObjectViewRefresh(ItemInfoArray);
		
		return;
	}
}
