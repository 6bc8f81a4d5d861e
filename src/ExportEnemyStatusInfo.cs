/// <summary>
/// Plain data record of one enemy's saved state: its grid line and lane, HP, turn, death flag, weak
/// points, AI counters and health-status entries.
/// </summary>
public class ExportEnemyStatusInfo
{
	public int Line;

	public int Lane;

	public int HP;

	public int EnemyID;

	public int Turn;

	public bool DieFlg;

	public MonsterDefineManager.WeakPointPos[] weakPointList;

	public bool AtWaveStart;

	public bool AtOnce;

	public int ai_pc;

	public bool ai_exit_flag;

	public int ai_counter_a;

	public int ai_counter_b;

	public int emai_ptrn;

	public ExportEnemyHealthStatusInfo[] healthStatusData;
}
