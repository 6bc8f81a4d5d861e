/*
 * Lists unit tribes, with None as 0 and Mystic as 8.
 */
using System;

public partial class BoxManager
{
	/// <summary>
	/// UnitTribe Enum
	/// </summary>
	private enum UnitTribe : int {
		None,
		Create,
		Death,
		NinetyNine,
		Dragon,
		Amuse,
		Berserk,
		Godlike,
		Mystic
	}
}
