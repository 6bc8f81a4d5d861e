/// <summary>
/// Consumption item category. CategoryType is none after construction and becomes ConsumptionItem
/// once Initialize runs, which also sets the graphic ID to 10000.
/// </summary>
public class ItemCategoryConsumptionItemModel : ItemCategoryDifferentModelBase {
    public ItemCategoryConsumptionItemModel(string DummyName, int DummyGraphicID )
        : base( DummyName, DummyGraphicID ) {
        }

    public void Initialize() {
        this.categoryType = ItemDefineManager.ItemCategoryType.ConsumptionItem;
        this.graphicID = 10000;
    }
}
