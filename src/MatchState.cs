/// <summary>
/// HasSymbolAndMatch's value 3 equals HasSymbol and HasMatch bits combined.
/// </summary>
internal enum MatchState
{
	HasSymbol = 1,
	HasMatch = 2,
	HasSymbolAndMatch = 3
}
