/// <summary>
/// IDs of the unit passive skills PlayerPassiveSkill_000000 and PlayerPassiveSkill_001001 to _001014.
/// </summary>
public enum PassiveSkillID
{
	None = 0,
	HpMul = 1001,
	AtkMul = 1002,
	ReMul = 1003,
	BombMul = 1004,
	HpMul2 = 1005,
	AtkMul2 = 1006,
	ReMul2 = 1007,
	BombMul2 = 1008,
	StartSkillCharge = 1009,
	RejectStatusRatioRec = 1010,
	RejectStatusRatioBomb = 1011,
	ReceiveDamageReduceMul = 1012,
	FeverModeTwoAtkMul = 1013,
	FeverModeReMul = 1014,
}
