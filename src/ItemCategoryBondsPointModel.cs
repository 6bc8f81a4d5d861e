/// <summary>
/// Bonds point category. CategoryType reads none, as set by the base constructor, until Initialize
/// sets it to BondsPoint and sets the graphic ID to 10000.
/// </summary>
public class ItemCategoryBondsPointModel : ItemCategoryDifferentModelBase {
    public ItemCategoryBondsPointModel( string DummyName, int DummyGraphicID )
        : base( DummyName, DummyGraphicID ) {
        }

    public void Initialize() {

        this.categoryType = ItemDefineManager.ItemCategoryType.BondsPoint;
        this.graphicID = 10000;
    }

}
