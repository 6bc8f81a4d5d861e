/// <summary>
/// Priestess point category. CategoryType reports PriestessPoint only after Initialize, which also
/// sets the graphic ID to 10000.
/// </summary>
public class ItemCategoryPriestessPointModel : ItemCategoryDifferentModelBase {
    public ItemCategoryPriestessPointModel( string DummyName, int DummyGraphicID )
        : base( DummyName, DummyGraphicID ) {
        }

    public void Initialize() {

        this.categoryType = ItemDefineManager.ItemCategoryType.PriestessPoint;
        this.graphicID = 10000;
    }
}
