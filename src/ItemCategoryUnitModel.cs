/// <summary>
/// Unit category. Initialize switches CategoryType from none to Unit and sets the graphic ID to
/// 10000.
/// </summary>
public class ItemCategoryUnitModel : ItemCategoryDifferentModelBase {
    public ItemCategoryUnitModel(string DummyName, int DummyGraphicID )
        : base( DummyName, DummyGraphicID ) {
        }

    public void Initialize() {

        this.categoryType = ItemDefineManager.ItemCategoryType.Unit;
        this.graphicID = 10000;
    }
}
