/// <summary>
/// Rod category. CategoryType is none until Initialize sets it to Rod and sets the graphic ID to
/// 10000.
/// </summary>
public class ItemCategoryRodModel : ItemCategoryDifferentModelBase {
    public ItemCategoryRodModel( RodMasters[] Master ,string DummyName, int DummyGraphicID )
        : base( DummyName, DummyGraphicID ) {
    }

    public void Initialize() {
        this.categoryType = ItemDefineManager.ItemCategoryType.Rod;
        this.graphicID = 10000;
    }
}
