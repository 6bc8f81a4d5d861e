/// <summary>
/// Free currency category. Construction leaves CategoryType at none; Initialize sets it to
/// FreeCurrency and sets the graphic ID to 10000.
/// </summary>
public class ItemCategoryFreeCurrencyModel : ItemCategoryDifferentModelBase {
    public ItemCategoryFreeCurrencyModel( string DummyName, int DummyGraphicID )
        : base( DummyName, DummyGraphicID ) {
        }

    public void Initialize() {

        this.categoryType = ItemDefineManager.ItemCategoryType.FreeCurrency;
        this.graphicID = 10000;
    }
}
