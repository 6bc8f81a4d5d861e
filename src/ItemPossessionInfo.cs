/// <summary>
/// Pairs the fixed item info returned by ItemDefineManager.GetItemInfo with a held count. The
/// server item constructor uses the item's own category. The material and (MasterID, count)
/// constructors use RodMaterial. The single-ID constructor looks up under none and sets the count
/// to 1.
/// </summary>
public class ItemPossessionInfo
{
	public ItemInfoModelBase BaseStatus;	//アイテム固定のステータス群

	public int ItemCount;					//持ってる量

	public ItemPossessionInfo(CItemList ItemStatus)
	{
		BaseStatus = ItemDefineManager.GetInstance().GetItemInfo(ItemStatus.ItemCategoryTypeMastersId, ItemStatus.MastersId);

		ItemCount = ItemStatus.Value;
	}

	public ItemPossessionInfo(CUserRodMaterials MaterialStatus)
	{
		BaseStatus = ItemDefineManager.GetInstance().GetItemInfo((int)ItemDefineManager.ItemCategoryType.RodMaterial, MaterialStatus.RodMaterialMastersId);

		ItemCount = MaterialStatus.PossessionNumber;
	}

	public ItemPossessionInfo(int MasterID, int PossessionNumber)
	{
		BaseStatus = ItemDefineManager.GetInstance().GetItemInfo((int)ItemDefineManager.ItemCategoryType.RodMaterial, MasterID);

		ItemCount = PossessionNumber;
	}

	public ItemPossessionInfo(int DummyID)
	{
		BaseStatus = ItemDefineManager.GetInstance().GetItemInfo((int)ItemDefineManager.ItemCategoryType.none, DummyID);

		ItemCount = 1;
	}
}
