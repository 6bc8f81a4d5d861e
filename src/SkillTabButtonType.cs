/// <summary>
/// Max equals the real tab count, 3; Min aliases UnitLeaderSkill at 0.
/// </summary>
public enum SkillTabButtonType
{
	UnitLeaderSkill,
	ActiveSkill,
	Bomb,
	Max,
	Min = 0
}
