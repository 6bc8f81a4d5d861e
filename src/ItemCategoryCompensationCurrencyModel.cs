/// <summary>
/// Compensation currency category. The constructor already sets the type and graphic ID 10001;
/// Initialize keeps the same type but changes the graphic ID to 10000.
/// </summary>
public class ItemCategoryCompensationCurrencyModel : ItemCategoryDifferentModelBase {
    public ItemCategoryCompensationCurrencyModel(string DummyName, int DummyGraphicID )
        : base( DummyName, DummyGraphicID ) {
            this.categoryType = ItemDefineManager.ItemCategoryType.CompensationCurrency;
            this.graphicID = 10001;
        }

    public void Initialize() {

        this.categoryType = ItemDefineManager.ItemCategoryType.CompensationCurrency;
        this.graphicID = 10000;
    }
}
