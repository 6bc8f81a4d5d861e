/*
 * Tracks how many of each rod material and consumption item the player holds, in two dictionaries
 * keyed by master ID. The Initialize overloads rebuild this data from server lists, and the check,
 * count and list methods read it, so one Initialize must run before any query. The CItemList
 * overload resets both dictionaries. The rod material overloads reset only RodMaterialDict and
 * leave consumption items as they were.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemPossessionManager : AbstractManager<ItemPossessionManager>
{
	//アイテム素材管理辞書
	private Dictionary<int, ItemPossessionInfo> RodMaterialDict;

	//消費アイテム素材管理辞書
	private Dictionary<int, ItemPossessionInfo> ConsumptionItemDict;

	//コンストラクタ
	public ItemPossessionManager()
	{

	}

	//アイテムカテゴリから管理辞書判断
	private Dictionary<int, ItemPossessionInfo> GetDictionary(ItemDefineManager.ItemCategoryType type)
	{
		// Only RodMaterial and ConsumptionItem map to a dictionary. Every other category returns
		// null, and callers skip it.
		Dictionary<int, ItemPossessionInfo> dic = null;
		switch(type)
		{
			case ItemDefineManager.ItemCategoryType.RodMaterial:
				dic = RodMaterialDict;
			break;
			
			case ItemDefineManager.ItemCategoryType.ConsumptionItem:
				dic = ConsumptionItemDict;
			break;
		}

		return dic;
	}

	//アイテムリストを元に初期化
	public void Initialize(CItemList[] ItemList)
	{
		if (RodMaterialDict != null)
		{
			RodMaterialDict.Clear();
		}
		else
		{
			RodMaterialDict = new Dictionary<int, ItemPossessionInfo>();
		}

		if (ConsumptionItemDict != null)
		{
			ConsumptionItemDict.Clear();
		}
		else
		{
			ConsumptionItemDict = new Dictionary<int, ItemPossessionInfo>();
		}

		if (ItemList != null)
		{
			//もらったアイテムでアイテム管理辞書を更新する
			for(int i = 0; i < ItemList.Length; i++)
			{
				// Entries in categories without a dictionary are dropped. A repeated master ID
				// within one category makes Dictionary.Add throw.
				Dictionary<int, ItemPossessionInfo> dic = GetDictionary((ItemDefineManager.ItemCategoryType)ItemList[i].ItemCategoryTypeMastersId);
				if (dic != null)
				{
					dic.Add(ItemList[i].MastersId, new ItemPossessionInfo(ItemList[i]));
				}
			}
		}
	}
	
	//素材アイテムリストを元に初期化
	public void Initialize(CUserRodMaterials[] UserRodMaterials)
	{
		// Rebuilds only RodMaterialDict; ConsumptionItemDict keeps its contents.
		if (RodMaterialDict != null)
		{
			RodMaterialDict.Clear();
		}
		else
		{
			RodMaterialDict = new Dictionary<int, ItemPossessionInfo>();
		}

		//もらったアイテムでアイテム管理辞書を更新する
		for (int i = 0; i < UserRodMaterials.Length; i++)
		{
			// Duplicate RodMaterialMastersId values in the array make Add throw.
			RodMaterialDict.Add(UserRodMaterials[i].RodMaterialMastersId, new ItemPossessionInfo(UserRodMaterials[i]));
		}
	}

	//素材アイテムリストを元に初期化
	public void Initialize(CMergeUserRodMaterials[] mergeUserRodMaterials)
	{
		if (RodMaterialDict != null)
		{
			RodMaterialDict.Clear();
		}
		else
		{
			RodMaterialDict = new Dictionary<int, ItemPossessionInfo>();
		}

		//もらったアイテムでアイテム管理辞書を更新する
		for(int i = 0; i < mergeUserRodMaterials.Length; i++)
		{
			// Goes through the (MasterID, count) constructor, which looks up the item info under
			// the RodMaterial category.
			RodMaterialDict.Add(mergeUserRodMaterials[i].RodMaterialMastersId, new ItemPossessionInfo(mergeUserRodMaterials[i].RodMaterialMastersId, mergeUserRodMaterials[i].PossessionNumber));
		}
	}
	
	//素材チェック
	public bool MaterialCheck(RodStatus.PowerUpMaterialStatus[] MaterialIDs)
	{
		// Returns true only if every required material is held in at least the required count,
		// stopping at the first shortfall. For example, needing 3 while holding 2 gives false. An
		// empty requirement array gives true.
		bool check = true;

		for(int i = 0; i < MaterialIDs.Length; i++)
		{
			if (RodMaterialDict.ContainsKey(MaterialIDs[i].MaterialID))
			{
				if(RodMaterialDict[MaterialIDs[i].MaterialID].ItemCount < MaterialIDs[i].Count)
				{
					check = false;

					break;
				}
			}
			else
			{
				check = false;
				
				break;
			}
		}

		return check;
	}

	//持ってる素材の数を取得
	public int GetMaterialCount(RodStatus.PowerUpMaterialStatus ID)
	{
		// A material that was never loaded counts as 0.
		if(RodMaterialDict.ContainsKey(ID.MaterialID))
		{
			return RodMaterialDict[ID.MaterialID].ItemCount;
		}

		return 0;
	}
	//持ってる素材の数を取得(id指定)
	public int GetMaterialCount(int id)
	{
		if(RodMaterialDict.ContainsKey(id))
		{
			return RodMaterialDict[id].ItemCount;
		}

		return 0;
	}

	//アイテムリストを取得
	public ItemPossessionInfo[] GetItemList(ItemDefineManager.ItemCategoryType type)
	{
		List<ItemPossessionInfo> retList = new List<ItemPossessionInfo>();
		Dictionary<int, ItemPossessionInfo> dic = GetDictionary(type);
		if (dic != null)
		{
			// Values are copied into a new array in dictionary enumeration order. An unsupported
			// category gives an empty array.
			Dictionary<int, ItemPossessionInfo>.KeyCollection TmpKey = dic.Keys;
			
			foreach(int key in TmpKey)
			{
				retList.Add(dic[key]);
			}
		}

		return retList.ToArray();
	}
}
