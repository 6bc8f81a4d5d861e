/*
 * Holds a unit sort and filter setting as plain integers, so the enum values in a
 * UnitSortParameter can be stored and later turned back into one.
 */
using System.Collections.Generic;

public class SortLocalSaveInfo
{
	public int screenType;
	public int sortType;
	public int sortAttribute;
	public List<int> attributeFilters = new List<int>();
	public List<int> abilityFilterButtonTypes = new List<int>();

	public void SetSortLocalSaveInfo(BoxManager.SortCalledScreenType screenType ,UnitSortParameter sortParam)
	{
		this.screenType = (int)screenType;
		sortType = (int)sortParam.SortType;
		sortAttribute = (int)sortParam.SortAttribute;
		// Fresh lists replace the old contents, so a second call overwrites the earlier setting
		// rather than appending to it.
		attributeFilters = new List<int>();
		foreach (BoxManager.BoxFilterAttribute attribute in sortParam.AttributeFilters)
		{
			attributeFilters.Add((int)attribute);
		}
		abilityFilterButtonTypes = new List<int>();
		foreach (BoxManager.AbilityFilterButtonType type in sortParam.AbilityFilterButtonTypes)
		{
			abilityFilterButtonTypes.Add((int)type);
		}

	}
}
