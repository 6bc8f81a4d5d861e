/// <summary>
/// The define of one unit (monster), taken from its unit master row.
/// </summary>
public class df_MonsterStatus
{
	public int ID;
	public string MonsterName;
	public int Attribute;		// 0 fire, 1 water, 2 wood, 3 light, 4 dark
	public int AttackType;		// zero-based
	public int Tribe1;			// one-based
	public int Tribe2;
	public int Rare;
	public int Cost;
	public int GraphicID;
	public int UniqueEffectID;
	public int PictureBookID;
	public int MaxLevel;
	public int ExpTableID;
	public int SaleMoney;
	public int TradePoint;
	public int JointPoint;
	public int MinHP;
	public int MaxHP;
	public int MinATK;
	public int MaxATK;
	public int MinREC;
	public int MaxREC;
	public int MinBOMBPOW;
	public int MaxBOMBPOW;
	public int ActiveSkillID;
	public int BomSkillID;
	public int PassiveSkillID;
	public int AddPassiveCount;
	public int EvolutionUnitMasterID;
	public int EvolutionMoney;
	public int EvolutionTarghtMosnterAlbumNo1;
	public int EvolutionTarghtMosnterAlbumNo2;
	public int EvolutionTarghtMosnterAlbumNo3;
	public int EvolutionTarghtMosnterAlbumNo4;
	public int EvolutionTarghtMosnterAlbumNo5;
}
