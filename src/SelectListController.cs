/// <summary>
/// Item categories of the shop list (ItemDefineManager.ItemCategoryType values).
/// </summary>
public class SelectListController
{
	public enum CategoryType
	{
		MONSTER = 5,
		ROD = 6,
	}
}
