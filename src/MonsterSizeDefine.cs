/// <summary>
/// Enemy sizes and the per-size tables of the board (all indexed by (int)MonsterSize).
/// The board is 7 lines by 6 lanes; odd lines are shifted half a cell and have 5 lanes.
/// </summary>
public class MonsterSizeDefine
{
	public enum MonsterSize
	{
		Normal = 0,		// one cell
		Medium1 = 1,	// three cells: centre and the two below
		Medium2 = 2,	// three cells: centre and the two above
		Maximum = 3,	// seven cells: centre and its six neighbours
		Minimum = Normal,	// the one-cell frame's name
		Small = 5,
	}

	public class StoneMapEnemyStatusID
	{
		public int[] IDs;
		public StoneMapEnemyStatusID(params int[] ids) { IDs = ids; }
	}

	public class MovableRange
	{
		public int MinLine;
		public int MaxLine;
		public int MinLane;
		public int MaxLane;
		public MovableRange(int minLine, int maxLine, int minLane, int maxLane)
		{
			MinLine = minLine;
			MaxLine = maxLine;
			MinLane = minLane;
			MaxLane = maxLane;
		}
	}

	private static MonsterSize_StoneMapStatus One = new MonsterSize_StoneMapStatus(
		new int[] { 0 }, new int[] { 0 }, new int[] { 0 }, new int[] { 0 });

	// Offsets follow WavEnemyManager.HexAroundLPos: self, up-left, up-right, left, right, down-left, down-right.
	public static MonsterSize_StoneMapStatus[] StoneMapStatus = new MonsterSize_StoneMapStatus[]
	{
		One,
		new MonsterSize_StoneMapStatus(new int[] { 0, 1, 1 }, new int[] { 0, -1, 0 }, new int[] { 0, 1, 1 }, new int[] { 0, 0, 1 }),
		new MonsterSize_StoneMapStatus(new int[] { 0, -1, -1 }, new int[] { 0, -1, 0 }, new int[] { 0, -1, -1 }, new int[] { 0, 0, 1 }),
		new MonsterSize_StoneMapStatus(
			new int[] { 0, -1, -1, 0, 0, 1, 1 }, new int[] { 0, -1, 0, -1, 1, -1, 0 },
			new int[] { 0, -1, -1, 0, 0, 1, 1 }, new int[] { 0, 0, 1, -1, 1, 0, 1 }),
		One,
		One,
	};

	public static StoneMapEnemyStatusID[] StoneMapEnemyStatusIDs = new StoneMapEnemyStatusID[]
	{
		new StoneMapEnemyStatusID(0),
		new StoneMapEnemyStatusID(0, 1, 2),
		new StoneMapEnemyStatusID(0, 1, 2),
		new StoneMapEnemyStatusID(0, 1, 2, 3, 4, 5, 6),
		new StoneMapEnemyStatusID(0),
		new StoneMapEnemyStatusID(0),
	};

	/// <summary>
	/// Number of cells a size covers.
	/// </summary>
	public static int[] CheckPoints = new int[] { 1, 3, 3, 7, 1, 1 };

	public static MovableRange[] EnemyMovable = new MovableRange[]
	{
		new MovableRange(0, 6, 0, 5),
		new MovableRange(0, 5, 1, 4),
		new MovableRange(1, 6, 1, 4),
		new MovableRange(1, 5, 1, 4),
		new MovableRange(0, 6, 0, 5),
		new MovableRange(0, 6, 0, 5),
	};

	public static bool[] WeakPointFlg = new bool[] { false, true, true, true, false, false };

	public static float[] EnemySizeRatio = new float[] { 1f, 2f, 2f, 3f, 1f, 1f };

	// Offset of the frame from the centre cell, in stone widths and heights.
	public static float[] FramePositionWidthRatio = new float[] { 0f, 0f, 0f, 0f, 0f, 0f };
	public static float[] FramePositionHeightRatio = new float[] { 0f, -0.5f, 0.5f, 0f, 0f, 0f };

	public static StageEffectFactory.EffectName[] KegareTypes = new StageEffectFactory.EffectName[]
	{
		StageEffectFactory.EffectName.EnemyNormalKegare,
		StageEffectFactory.EffectName.EnemyBossKegare,
		StageEffectFactory.EffectName.EnemyBossKegare,
		StageEffectFactory.EffectName.EnemyBossKegare,
		StageEffectFactory.EffectName.EnemyNormalKegare,
		StageEffectFactory.EffectName.EnemyNormalKegare,
	};

	public static StageEffectFactory.EffectName[] BrowUpKegareTypes = new StageEffectFactory.EffectName[]
	{
		StageEffectFactory.EffectName.Kegare_BrowUp,
		StageEffectFactory.EffectName.Kegare_BrowUp,
		StageEffectFactory.EffectName.Kegare_BrowUp,
		StageEffectFactory.EffectName.Kegare_BrowUp,
		StageEffectFactory.EffectName.Kegare_BrowUp,
		StageEffectFactory.EffectName.Kegare_BrowUp,
	};

	public static StageEffectFactory.EffectName[] SmokeTypes = new StageEffectFactory.EffectName[]
	{
		StageEffectFactory.EffectName.EnemyMoveSmoke,
		StageEffectFactory.EffectName.EnemyBossMoveSmoke,
		StageEffectFactory.EffectName.EnemyBossMoveSmoke,
		StageEffectFactory.EffectName.EnemyBossMoveSmoke,
		StageEffectFactory.EffectName.EnemyMoveSmoke,
		StageEffectFactory.EffectName.EnemyMoveSmoke,
	};

	public static EnemyFactory.AttackKind[] AttackAnimation = new EnemyFactory.AttackKind[]
	{
		EnemyFactory.AttackKind.HomingAnimS,
		EnemyFactory.AttackKind.HomingAnimM,
		EnemyFactory.AttackKind.HomingAnimM,
		EnemyFactory.AttackKind.HomingAnimM,
		EnemyFactory.AttackKind.HomingAnimS,
		EnemyFactory.AttackKind.HomingAnimS,
	};
}
