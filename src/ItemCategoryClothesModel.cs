/// <summary>
/// Clothes category. Until Initialize runs, CategoryType stays none from the base constructor;
/// after that it is Clothes, with graphic ID 10000.
/// </summary>
public class ItemCategoryClothesModel : ItemCategoryDifferentModelBase {
    public ItemCategoryClothesModel(string DummyName, int DummyGraphicID )
        : base( DummyName, DummyGraphicID ) {
        }

    public void Initialize() {

        this.categoryType = ItemDefineManager.ItemCategoryType.Clothes;
        this.graphicID = 10000;
    }
}
