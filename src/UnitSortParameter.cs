/*
 * Keeps two copies of the sort attribute and filter lists: a committed set exposed by
 * SortAttribute, AttributeFilters and AbilityFilterButtonTypes, and a pending Dummy set changed
 * through SortAttributeDummy, the Switch methods and ClearFilter. ApplySortParameter copies the
 * pending set into the committed one, and CancelSortParameter copies the committed set back, so
 * edits count only once applied. SortType has no pending copy and changes at once. The second
 * constructor rebuilds both sets from a SortLocalSaveInfo by casting its stored integers back to
 * the enums.
 */
using System.Collections.Generic;

public class UnitSortParameter
{
	private List<BoxManager.BoxFilterAttribute> attributeFilters;
	private List<BoxManager.BoxFilterAttribute> attributeFiltersDummy;
	private List<BoxManager.AbilityFilterButtonType> abilityFilterButtonTypes;
	private List<BoxManager.AbilityFilterButtonType> abilityFilterButtonTypesDummy;


	public BoxManager.BoxSortType SortType
	{
		get;
		set;
	}

	public UnitListComparer.UnitListSortAttribute SortAttribute
	{
		get;
		private set;
	}

	public UnitListComparer.UnitListSortAttribute SortAttributeDummy
	{
		get;
		set;
	}

	public List<BoxManager.BoxFilterAttribute> AttributeFilters
	{
		get
		{
			return attributeFilters;
		}
	}

	public List<BoxManager.AbilityFilterButtonType> AbilityFilterButtonTypes
	{
		get
		{
			return abilityFilterButtonTypes;
		}
	}


	public UnitSortParameter()
	{
		SortType = BoxManager.BoxSortType.Sort;
		SortAttribute = UnitListComparer.UnitListSortAttribute.GetOrder;
		SortAttributeDummy = SortAttribute;
		attributeFilters = new List<BoxManager.BoxFilterAttribute>();
		// The pending list starts equal to the committed one, so an immediate apply or cancel
		// changes nothing.
		attributeFiltersDummy = new List<BoxManager.BoxFilterAttribute>(attributeFilters);
		abilityFilterButtonTypes = new List<BoxManager.AbilityFilterButtonType>();
		abilityFilterButtonTypesDummy = new List<BoxManager.AbilityFilterButtonType>(abilityFilterButtonTypes);
	}

	public UnitSortParameter(SortLocalSaveInfo saveInfo)
	{
		SortType = (BoxManager.BoxSortType)saveInfo.sortType;
		SortAttribute = (UnitListComparer.UnitListSortAttribute)saveInfo.sortAttribute;
		SortAttributeDummy = SortAttribute;
		attributeFilters = new List<BoxManager.BoxFilterAttribute>();
		for (int i = 0; i < saveInfo.attributeFilters.Count; i++)
		{
			attributeFilters.Add((BoxManager.BoxFilterAttribute)saveInfo.attributeFilters[i]);
		}
		attributeFiltersDummy = new List<BoxManager.BoxFilterAttribute>(attributeFilters);
		abilityFilterButtonTypes = new List<BoxManager.AbilityFilterButtonType>();
		for (int a = 0; a < saveInfo.abilityFilterButtonTypes.Count; a++)
		{
			abilityFilterButtonTypes.Add((BoxManager.AbilityFilterButtonType)saveInfo.abilityFilterButtonTypes[a]);
		}
		abilityFilterButtonTypesDummy = new List<BoxManager.AbilityFilterButtonType>(abilityFilterButtonTypes);
	}

	public void ApplySortParameter()
	{
		SortAttribute = SortAttributeDummy;
		// New lists are built so later edits to the pending lists do not reach the committed ones.
		attributeFilters = new List<BoxManager.BoxFilterAttribute>(attributeFiltersDummy);
		abilityFilterButtonTypes = new List<BoxManager.AbilityFilterButtonType>(abilityFilterButtonTypesDummy);
	}

	public void CancelSortParameter()
	{
		SortAttributeDummy = SortAttribute;
		attributeFiltersDummy = new List<BoxManager.BoxFilterAttribute>(attributeFilters);
		abilityFilterButtonTypesDummy = new List<BoxManager.AbilityFilterButtonType>(abilityFilterButtonTypes);
	}

	/// <summary>
	/// Only the pending filters are emptied; they take effect after ApplySortParameter, and
	/// CancelSortParameter restores them.
	/// </summary>
	public void ClearFilter()
	{
		attributeFiltersDummy.Clear();
		abilityFilterButtonTypesDummy.Clear();
	}

	/// <summary>
	/// Returns a copy, so callers cannot change the pending list through it.
	/// </summary>
	public BoxManager.BoxFilterAttribute[] GetAttributeFiltersDummy()
	{
		return attributeFiltersDummy.ToArray();
	}

	/// <summary>
	/// Toggles the attribute in the pending list: present is removed, absent is added, so switching
	/// the same attribute twice leaves the list as it was.
	/// </summary>
	public void SwitchFilterAttribute(BoxManager.BoxFilterAttribute attribute)
	{
		if (attributeFiltersDummy.Contains(attribute))
		{
			attributeFiltersDummy.Remove(attribute);
		}
		else
		{
			attributeFiltersDummy.Add(attribute);
		}
	}

	public BoxManager.AbilityFilterButtonType[] GetAbilityFilterButtonTypesDummy()
	{
		return abilityFilterButtonTypesDummy.ToArray();
	}

	/// <summary>
	/// Same toggle as SwitchFilterAttribute, applied to the pending ability filter buttons.
	/// </summary>
	public void SwitchAbilityFilterButtonTypes(BoxManager.AbilityFilterButtonType type)
	{
		if (abilityFilterButtonTypesDummy.Contains(type))
		{
			abilityFilterButtonTypesDummy.Remove(type);
		}
		else
		{
			abilityFilterButtonTypesDummy.Add(type);
		}
	}
}
