/// <summary>
/// The define of one enemy: its stats at level 1 (Min) and 100 (Max), turns and AI program.
/// </summary>
public class df_EnemyStatus
{
	public int ID;
	public int GraphicID;
	public int Attribute;
	public int MinHP;
	public int MaxHP;
	public int MinATK;
	public int MaxATK;
	public int MinDEF;
	public int MaxDEF;
	public int ATKTurnMin;
	public int ATKTurnMax;
	public int MovePattern;
	/// <summary>
	/// (command, argument, random) triples of the enemy AI.
	/// </summary>
	public int[] AI_Pattern;
}
