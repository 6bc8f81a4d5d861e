using System;

public partial class BoxManager
{
	/// <summary>
	/// UnitAttackType Enum
	/// </summary>
	private enum UnitAttackType : int{
		/// <summary>
		/// Values match the unit's AttackType and the style entries in filter_args.
		/// </summary>
		Slash = 0,
		Assult,
		Blow
	}
}
