public partial class BoxManager
{
	/// <summary>
	/// UnitAttribute enum
	/// </summary>
	private enum UnitAttribute : int {
		/// <summary>
		/// Values match the unit's Attribute and the element entries in filter_args.
		/// </summary>
		Fire = 0,
		Water,
		Leaf,
		Shine,
		Dark
	}
}
