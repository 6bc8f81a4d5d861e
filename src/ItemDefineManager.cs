/*
 * Maps item categories to per-category models and turns a category and master ID into display
 * info, names and thumbnail objects. ItemDataLoad must run first: it rebuilds ModelDict with one
 * model per enum value. GetItemInfo reads from ModelDict for every category except Unit and Rod,
 * which go straight to the monster and rod define managers. CreateItemThumbnail picks one of three
 * coroutines by category. Each coroutine waits on factory callbacks by polling flags once per
 * frame, builds a new root object under the given anchor, and hands that root, or null, to the
 * Finish callback.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class ItemDefineManager : AbstractManager<ItemDefineManager>
{
	//カテゴリー種類
	public enum ItemCategoryType
	{
		none = 0,					//なし
		CompensationCurrency = 1,   //有料石
		FreeCurrency = 2,			//無料石
		BondsPoint = 3,				//絆ポイント
		ConsumptionItem = 4,		//消費アイテム
		Unit = 5,					//ユニット
		Rod = 6,					//釣竿
		RodMaterial = 7,			//釣竿素材
		Clothes = 8,					//服
		PriestessPoint = 9,			//巫女ポイント
	}

	//カテゴリー別管理データ
	private Dictionary<int, ItemCategoryDifferentModelBase> ModelDict;

	public ItemDefineManager()
	{

	}

	/// <summary>
	/// Clears or creates the dictionary so that repeated calls rebuild it from scratch, then
	/// creates one model per category. Finish is invoked synchronously once every entry has been
	/// added.
	/// </summary>
	public void ItemDataLoad(Handler Finish)
	{
		if (ModelDict != null)
		{
			ModelDict.Clear();
		}
		else
		{
			ModelDict = new Dictionary<int, ItemCategoryDifferentModelBase>();
		}

		// Iterates every enum value, including none. For none the switch hits default, so model
		// stays null and a null entry is stored under key 0.
		foreach (ItemCategoryType type in Enum.GetValues(typeof(ItemCategoryType)))
		{
			ItemCategoryDifferentModelBase model = null;
			switch (type)
			{
				case ItemCategoryType.CompensationCurrency:
					// Default IDs are category * 10000 + offset. Here 1 * 10000 + 1 = 10001;
					// FreeCurrency gives 20001 and ConsumptionItem gives 4 * 10000 + 5 = 40005.
					model = new ItemCategoryCompensationCurrencyModel("緋石", (int)ItemCategoryType.CompensationCurrency * 10000 + 0001);
					break;

				case ItemCategoryType.FreeCurrency:
					model = new ItemCategoryFreeCurrencyModel("銭", (int)ItemCategoryType.FreeCurrency * 10000 + 0001);
					break;

				case ItemCategoryType.BondsPoint:
					model = new ItemCategoryBondsPointModel("絆ポイント", (int)ItemCategoryType.BondsPoint * 10000 + 0001);
					break;

				case ItemCategoryType.ConsumptionItem:
					model = new ItemCategoryConsumptionItemModel("ガチャチケット", (int)ItemCategoryType.ConsumptionItem * 10000 + 0005);
					break;

				case ItemCategoryType.Unit:
					// Unit gets a placeholder model with ID 0, but GetItemInfo never consults it
					// because Unit lookups go to MonsterDefineManager.
					model = new ItemCategoryUnitModel("Dummy", 0);
					break;

				case ItemCategoryType.Rod:
					// Rod and RodMaterial models are built from master data tables and take the
					// same name and ID 10001 as CompensationCurrency. Rod lookups in GetItemInfo
					// bypass this model.
					model = new ItemCategoryRodModel(MasterDataManager.GetInstance().GetRodMasterData(), "緋石", (int)ItemCategoryType.CompensationCurrency * 10000 + 0001);
					break;

				case ItemCategoryType.RodMaterial:
					model = new ItemCategoryRodMaterialModel(MasterDataManager.GetInstance().GetRodMaterialMasterData(), "緋石", (int)ItemCategoryType.CompensationCurrency * 10000 + 0001);
					break;

				case ItemCategoryType.Clothes:
					model = new ItemCategoryClothesModel("いつもの服", (int)ItemCategoryType.Clothes * 10000 + 0001);
					break;

				case ItemCategoryType.PriestessPoint:
					model = new ItemCategoryPriestessPointModel("巫女ポイント", (int)ItemCategoryType.PriestessPoint * 10000 + 0001);
					break;

				default:
					break;
			}

			// Enum values are distinct, so after Clear this check passes for each value; it only
			// prevents a second add of the same key.
			if (ModelDict.ContainsKey((int)type) == false)
			{
				ModelDict.Add((int)type, model);
			}
		}

		Finish();
	}

	//アイテムのインフォメーション取得
	public ItemInfoModelBase GetItemInfo(int t, int MasterID)
	{
		// Unit info is built from the monster status record, and an unknown MasterID returns null.
		if (t == (int)ItemCategoryType.Unit)
		{
			ItemInfoModelBase retInfo = null;
			df_MonsterStatus monsterStatus = MonsterDefineManager.GetInstance().GetMonsterStatus(MasterID);
			if (monsterStatus != null)
			{
				retInfo = new ItemInfoModelBase();
				retInfo.MasterID = MasterID;
				retInfo.Name = monsterStatus.MonsterName;
				retInfo.Rarity = monsterStatus.Rare;
				retInfo.GraphicID = monsterStatus.GraphicID;
			}
			return retInfo;
		}
		else if (t == (int)ItemCategoryType.Rod)
		{
			// Unlike Unit, an unknown rod ID returns an empty info object rather than null.
			ItemInfoModelBase retInfo = new ItemInfoModelBase();
			RodStatus rodStatus = RodDefineManager.GetInstance().GetRodStatus(MasterID);
			if (rodStatus != null)
			{
				retInfo = new ItemInfoModelBase();
				retInfo.MasterID = MasterID;
				retInfo.Name = rodStatus.RodName;
				retInfo.GraphicID = rodStatus.RodGraphicID;
			}
			return retInfo;
		}
		else
		{
			// Other categories delegate to their model. A category absent from ModelDict falls
			// through to return null.
			if (ModelDict.ContainsKey(t))
			{
				return ModelDict[t].GetItemInfo(MasterID);
			}
		}
		return null;
	}

	//名前取得
	public string GetItemName(int category, int master_id)
	{
		string name = string.Empty;

		// Unit and Rod names come straight from their define managers; other categories take the
		// Name of GetItemInfo's result.
		if (category == (int)ItemCategoryType.Unit)
		{
			name = MonsterDefineManager.GetInstance().GetMonsterStatus(master_id).MonsterName;
		}
		else if (category == (int)ItemCategoryType.Rod)
		{
			name = RodDefineManager.GetInstance().GetRodStatus(master_id).RodName;
		}
		else
		{
			name = GetItemInfo(category, master_id).Name;
		}

		return name;
	}

	//Itemサムネイル生成
	public void CreateItemThumbnail(int category, int masterId, GameObject Anchor, HandlerObject Finish)
	{
		// Unit and Rod thumbnails are built from their status records, and other categories from
		// GetItemInfo. Finish is called from the chosen coroutine, or directly with null when no
		// item info exists.
		if (category == (int)ItemCategoryType.Unit)
		{
			df_MonsterStatus status = MonsterDefineManager.GetInstance().GetMonsterStatus(masterId);
			StartCoroutine(CreateMonsterThumbnailCoroutine(status.GraphicID, status.Attribute, Anchor, Finish));
		}
		else if (category == (int)ItemCategoryType.Rod)
		{
			RodStatus status = RodDefineManager.GetInstance().GetRodStatus(masterId);
			StartCoroutine(CreateRodThumnailCoroutine(status, true, Anchor, Finish));
		}
		else
		{
			ItemInfoModelBase item_base = GetItemInfo(category, masterId);
			if (item_base != null)
			{
				StartCoroutine(CreateItemThumbnailCoroutine(item_base, true, Anchor, Finish));
			}
			else
			{
				//見つからないIDはDummyで生成
				item_base = GetItemInfo(category, 0);
				// Master ID 0 is the fallback. If the category has no info for it either, Finish
				// gets null at once and no coroutine starts.
				if (item_base != null)
				{
					StartCoroutine(CreateItemThumbnailCoroutine(item_base, true, Anchor, Finish));
				}
				else
				{
					Finish(null);
				}
			}
		}
	}
    //GraphicIDからサムネイル生成 モンスタースプライトがロードされ次第成功とする
    private IEnumerator CreateMonsterThumbnailCoroutine(int GraphicId, int Attribute, GameObject Anchor, HandlerObject Finish)
    {
        //返却オブジェクト
        GameObject returnObj = null;

        // These hold the factory's objects, which serve as templates: they are copied with
        // Instantiate and then destroyed.
        GameObject monoMonster = null;
        GameObject monoFrame = null;
        
        bool loop1 = true;
        bool loop2 = false;
        MonsterFactory.GetInstance().CreateThumbnail(GraphicId, null, (obj) =>
        {
            monoMonster = obj;
            loop1 = false;
        });
        
        while (loop1)
        {
            yield return 0;
        }

        // The frame is requested only after the thumbnail has arrived. Its failure callback also
        // clears loop2, which leaves monoFrame null.
        loop2 = true;
        MonsterFactory.GetInstance().CreatePlayerFrame(true, (obj) =>
        {
            monoFrame = obj;
            loop2 = false;
        }, () =>
        {
            loop2 = false;
        });
        
        while (loop2)
        {
            yield return 0;
        }
                
        // Without a thumbnail no root is built and Finish gets null. A missing frame still yields
        // a bare thumbnail under the root.
        if (monoMonster != null)
        {
            returnObj = new GameObject();

            returnObj.transform.parent = Anchor.transform;
            returnObj.transform.localPosition = Vector3.zero;
            returnObj.transform.localScale = Vector3.one;
            returnObj.layer = Anchor.layer;

            GameObject addobj1 = (GameObject)UnityEngine.Object.Instantiate(monoMonster);
            addobj1.transform.parent = returnObj.transform;
            addobj1.transform.localPosition = Vector3.zero;
            addobj1.transform.localScale = Vector3.one;

            addobj1.layer = Anchor.layer;

            if (monoFrame != null)
            {

                GameObject addobj2 = (GameObject)UnityEngine.Object.Instantiate(monoFrame);
                addobj2.transform.parent = returnObj.transform;
                addobj2.transform.localPosition = new Vector3(0.0f, 0f, 0.0f);
                addobj2.transform.localScale = Vector3.one;
                
                addobj2.ChangeLayer(Anchor.layer);

                PlayerUnitAttackFrameModel elementModel = addobj2.GetComponent<PlayerUnitAttackFrameModel>();
                // Attribute indexes both sprite name arrays, so it must be within their bounds.
                elementModel.UnitDecoSprite.GetComponent<tk2dSprite>().SetSprite(elementModel.UnitDecoSpriteNames[Attribute]);
                elementModel.UnitFrameSprite.GetComponent<tk2dSprite>().SetSprite(elementModel.UnitFrameSpriteNames[Attribute]);
                // The monster copy is moved from the root to the frame's MonsterAnchor and reset
                // to the anchor's origin and unit scale.
                addobj1.transform.parent = elementModel.MonsterAnchor.transform;
                addobj1.transform.localPosition = Vector3.zero;
                addobj1.transform.localScale = Vector3.one;
            }


            // The factory objects are destroyed once copied, so only the instantiated copies
            // remain under the root.
            Destroy(monoMonster);

            if (monoFrame != null)
            {
                Destroy(monoFrame);
            }
        }
        Finish(returnObj);
    }
    
	//釣竿サムネイル作成
	private IEnumerator CreateRodThumnailCoroutine(RodStatus status, bool createFrame, GameObject Anchor, HandlerObject Finish)
	{
		RodFrameModel frame_model = null;

		//返却オブジェクト
		GameObject returnObj = null;

		GameObject getObj_Thumb = null;
		GameObject getObj_Frame = null;

		bool loop1 = true;
		bool loop2 = false;

		// A null status skips all loading, and Finish gets null.
		if (status != null)
		{
			int ID = status.RodGraphicID;
			// The thumbnail and frame requests start together. The loop below waits until both
			// callbacks, success or failure, have fired.
			RodFactory.GetInstance().CreateThumbnail(ID, (GameObject a) => { getObj_Thumb = a; loop1 = false; }, () => { loop1 = false; });
			
			if (createFrame)
			{
				loop2 = true;
				RodFactory.GetInstance().CreateFrame((GameObject x) => { getObj_Frame = x; loop2 = false; }, () => { loop2 = false; });
			}

			while (loop1 || loop2)
			{
				yield return 0;
			}

			if ( getObj_Thumb != null)
			{
				returnObj = new GameObject();

				returnObj.transform.parent = Anchor.transform;
				returnObj.transform.localPosition = Vector3.zero;
				returnObj.transform.localScale = Vector3.one;
				
				GameObject thumbObj = (GameObject)UnityEngine.Object.Instantiate(getObj_Thumb);

				if (getObj_Frame != null)
				{
					// The frame object itself is reparented rather than copied, unlike the
					// thumbnail.
					getObj_Frame.transform.parent = returnObj.transform;
					getObj_Frame.transform.localPosition = Vector3.zero;
					getObj_Frame.transform.localScale = Vector3.one;
					
					frame_model = getObj_Frame.GetComponent<RodFrameModel>();

					// EquipObject is always hidden on thumbnails built here.
					frame_model.EquipObject.SetActive(false);

					// Attribute -1 or 5 hides the element sprite. Any other value indexes
					// ElementSpriteName, so 2 selects ElementSpriteName[2].
					if (status.RodAttribute == -1 || status.RodAttribute == 5)
					{
						frame_model.FrameElement.Sprite.gameObject.SetActive(false);
					}
					else
					{
						frame_model.FrameElement.Sprite.gameObject.SetActive(true);
						// The sprite name is set only when the sprite has a collection; otherwise
						// the sprite is shown unchanged.
						if (frame_model.FrameElement.Sprite.Collection != null)
						{
							frame_model.FrameElement.Sprite.SetSprite(frame_model.FrameElement.ElementSpriteName[status.RodAttribute]);
						}
					}
				}

				// With a frame the thumbnail sits under ThumbAnchor; without one it goes directly
				// under the root.
				if (createFrame && frame_model != null)
				{
					thumbObj.transform.parent = frame_model.ThumbAnchor.transform;
				}
				else
				{
					thumbObj.transform.parent = returnObj.transform;
				}
				
				thumbObj.transform.localPosition = Vector3.zero;
				thumbObj.transform.localScale = Vector3.one;

				// The layer is applied once, through ChangeLayer on the root, after all children
				// are attached.
				returnObj.ChangeLayer(Anchor.layer);
			}

			// The thumbnail template is destroyed after copying, whether or not a root was built.
			Destroy(getObj_Thumb);
		}

		Finish(returnObj);
	}

	//アイテムサムネイル作成
	private IEnumerator CreateItemThumbnailCoroutine(ItemInfoModelBase item_base, bool createFrame, GameObject Anchor, HandlerObject Finish)
	{
		ItemFrameModel frame_model = null;
			
		//返却オブジェクト
		GameObject returnObj = null;

		GameObject getObj_Thumb = null;
		GameObject getObj_Frame = null;

		bool loop1 = true;
		bool loop2 = false;

		// Unlike the rod version, the frame is requested only after the thumbnail callback, and
		// only when a thumbnail came back.
		ItemGraphicFactory.GetInstance().CreateThumbnail(item_base.GraphicID, (GameObject a) => { getObj_Thumb = a; loop1 = false; }, () => { loop1 = false; });

		while (loop1)
		{
			yield return 0;
		}

		if ( getObj_Thumb != null)
		{
			//Frame作成
			if (createFrame)
			{
				// When createFrame is false, loop2 stays false and the wait below ends at once.
				loop2 = true;
				//Frameの作成
				ItemGraphicFactory.GetInstance().CreateItemFrame((GameObject x) => { getObj_Frame = x; loop2 = false; });
			}
			
			while (loop2)
			{
				yield return 0;
			}
			
			if ( getObj_Thumb != null)
			{
				returnObj = new GameObject();
				
				returnObj.transform.parent = Anchor.transform;
				returnObj.transform.localPosition = Vector3.zero;
				returnObj.transform.localScale = Vector3.one;
				returnObj.layer = Anchor.layer;

				GameObject thumbObj = (GameObject)UnityEngine.Object.Instantiate(getObj_Thumb);
								
				if (getObj_Frame != null)
				{
					getObj_Frame.transform.parent = returnObj.transform;
					getObj_Frame.transform.localPosition = Vector3.zero;
					getObj_Frame.transform.localScale = Vector3.one;
					getObj_Frame.ChangeLayer(Anchor.layer);

					frame_model = getObj_Frame.GetComponent<ItemFrameModel>();

					// Exactly one star index can be active: Rarity - 1. So Rarity 3 activates
					// RareStarObjects[2], and a Rarity of 0 or above the array length shows none.
					for (int i = 0; i < frame_model.RareStarObjects.Length; i++)
					{
						frame_model.RareStarObjects[i].SetActive(i == item_base.Rarity - 1);
					}
				}

				if (createFrame && frame_model != null)
				{
					thumbObj.transform.parent = frame_model.ThumbAnchor.transform;
				}
				else
				{
					thumbObj.transform.parent = returnObj.transform;
				}

				thumbObj.transform.localPosition = Vector3.zero;
				thumbObj.transform.localScale = Vector3.one;
				thumbObj.layer = Anchor.layer;
				
				// The thumbnail template is destroyed after copying, while the frame object is
				// kept as a child of the root.
				Destroy(getObj_Thumb);
			}
		}
		
		// Finish gets null when no thumbnail was produced.
		Finish(returnObj);
	}
}
