/*
 * Keeps a 7-by-6 grid of predicted stones so that moves can be tried without touching the live
 * board held by StageDropManager. CopyCurrentDropMap fills the grid from that manager. Callers
 * then read cells by position or ID, change a stone's colour, or move a stone between cells with
 * CopyToDelete. Each cell keeps its own Line and Lane, so only a stone's contents move between
 * cells. An ID of -1 marks an empty cell.
 */
using UnityEngine;
public class DropMapFutureInfo
{
	public int ID;

	/// <summary>
	/// Apart from ID, values are stored as HeapMask returns them, and each getter passes the stored
	/// value through HeapMask again before returning it.
	/// </summary>
	int color;
	int line, lane;
	int type;
	int wallCount;

	public DropMapFutureInfo(int ID, DropFactory.DropColor color, int Line, int Lane, DropFactory.StoneType type, int wallcount)
	{
		this.ID = ID;
		Color = color;
		this.Line = Line;
		this.Lane = Lane;
		StoneType = type;
		WallCount = wallcount;
	}
	public DropFactory.DropColor Color
	{
		get { return (DropFactory.DropColor)HeapEncryptionMasnager.HeapMask(color); }
		set { color = HeapEncryptionMasnager.HeapMask((int)value); }
	}
	public int Line
	{
		get { return HeapEncryptionMasnager.HeapMask(line); }
		set { line = HeapEncryptionMasnager.HeapMask(value); }
	}
	public int Lane
	{
		get { return HeapEncryptionMasnager.HeapMask(lane); }
		set { lane = HeapEncryptionMasnager.HeapMask(value); }
	}

	public DropFactory.StoneType StoneType
	{
		get { return (DropFactory.StoneType)HeapEncryptionMasnager.HeapMask(type); }
		set { type = HeapEncryptionMasnager.HeapMask((int)value); }
	}
	public int WallCount
	{
		get { return HeapEncryptionMasnager.HeapMask(wallCount); }
		set { wallCount = HeapEncryptionMasnager.HeapMask(value); }
	}

	/// <summary>
	/// Moves the stone in copy into this cell and leaves copy empty. Line and Lane are not copied,
	/// so both cells stay at their grid positions. ID is taken first, so the DropStoneNext call
	/// goes to the moved stone, from copy's position to this one.
	/// </summary>
	public void CopyToDelete(DropMapFutureInfo copy)
	{
		ID = copy.ID;
		Color = copy.Color;
		StoneType = copy.StoneType;
		WallCount = copy.WallCount;

		copy.ID = -1;
		copy.Color = DropFactory.DropColor.None;
		copy.StoneType = DropFactory.StoneType.Normal;
		copy.WallCount = 0;
		AbstractManager<StageDropManager>.GetInstance().GetDropStatus(ID).DropStoneNext(copy.Line, copy.Lane, Line, Lane);
	}
}
/// <summary>
/// Plain public fields, unlike DropMapFutureInfo, whose values go through HeapMask.
/// </summary>
public class ExportDropMapFutureInfo
{
	public ExportDropMapFutureModel[] Drops;
	public bool StoneCreateUpdate;
	public bool StoneDownUpdate;
	public bool DOWNDROP;
}

public class ExportDropMapFutureModel
{
	public int Line;
	public int Lane;
	public int ID;
	public bool Active;

	public DropFactory.DropColor Color;
	public DropFactory.StoneType StoneType;
	public int WallCount;
}

public class StageDropSimulationManager : AbstractManager<StageDropSimulationManager>
{

	DropMapFutureInfo[,] DropMapSimulator;

	/// <summary>
	/// The 7 lines and 6 lanes set the grid bounds that every range check below uses.
	/// </summary>
	void Awake()
	{
		int tMapLine = 7;
		int tMapLane = 6;
		init(tMapLine, tMapLane);
	}

	void Start()
	{

	}

	void Update()
	{


	}

	void OnDestroy()
	{
		// After this the grid is null, so any later call that reads its length throws.
		final();
	}

	void init(int Line, int Lane)
	{
		DropMapSimulator = new DropMapFutureInfo[Line, Lane];
		for (int i = 0; i < DropMapSimulator.GetLength(0); i++)
		{
			for (int j = 0; j < DropMapSimulator.GetLength(1); j++)
			{
				// Each cell's Line and Lane are set here to its indices, and nothing else in this
				// file changes them.
				DropMapSimulator[i, j] = new DropMapFutureInfo(-1,DropFactory.DropColor.None, i,j, DropFactory.StoneType.Normal,0);
			}
		}
	}

	void final()
	{
		for (int i = 0; i < DropMapSimulator.GetLength(0); i++)
		{
			for (int j = 0; j < DropMapSimulator.GetLength(1); j++)
			{
				DropMapSimulator[i, j] = null;
			}
		}
		DropMapSimulator = null;
	}

	public void CopyCurrentDropMap()
	{
		for (int i = 0; i < DropMapSimulator.GetLength(0); i++)
		{
			for (int j = 0; j < DropMapSimulator.GetLength(1); j++)
			{
				int tId = -1;
				// FindStone returns -1 for an empty position. In that case only ID is written, and
				// the other fields keep what the cell held before.
				tId = AbstractManager<StageDropManager>.GetInstance().FindStone(i, j);
				DropMapSimulator[i, j].ID = tId;

				if (tId != -1)
				{
					StageDropsObject tObj = AbstractManager<StageDropManager>.GetInstance().GetDropStatus(tId);
					DropMapSimulator[i, j].Color = tObj.thisColor;
					DropMapSimulator[i, j].StoneType = tObj.crntType;
					DropMapSimulator[i, j].WallCount = tObj.wallCount;
				}
				else
				{
					//돌없다
				}
			}
		}
	}

	/// <summary>
	/// Scans every cell in line order without stopping early, so it returns the last match, or null
	/// if there is none. Passing -1 returns the last empty cell.
	/// </summary>
	public DropMapFutureInfo FindStoneById(int id)
	{
		DropMapFutureInfo iCopy = null;
		for (int i = 0; i < DropMapSimulator.GetLength(0); i++)
		{
			for (int j = 0; j < DropMapSimulator.GetLength(1); j++)
			{
				if (DropMapSimulator[i, j].ID == id)
				{
					iCopy = DropMapSimulator[i, j];
				}
			}
		}
		return iCopy;
	}

	public int FindStone(int li, int la)
	{
		int tId = -1;
		// Out-of-range positions return -1, like an empty cell. GetDropColor and GetDropType
		// likewise fall back to None and Normal.
		if (0 <= li && li < DropMapSimulator.GetLength(0) && 0 <= la && la < DropMapSimulator.GetLength(1))  //y,x좌표
			tId = DropMapSimulator[li, la].ID; //리턴 ID

		return tId;
	}


	public DropFactory.DropColor GetDropColor(int li, int la)
	{
		DropFactory.DropColor tColor = DropFactory.DropColor.None;

		if (0 <= li && li < DropMapSimulator.GetLength(0) && 0 <= la && la < DropMapSimulator.GetLength(1))  //y,x좌표
			tColor = DropMapSimulator[li, la].Color; //드랍 리턴

		return tColor;
	}

	public DropFactory.StoneType GetDropType(int li, int la)
	{
		DropFactory.StoneType tType = DropFactory.StoneType.Normal;

		if (0 <= li && li < DropMapSimulator.GetLength(0) && 0 <= la && la < DropMapSimulator.GetLength(1))  //y,x좌표
			tType = DropMapSimulator[li, la].StoneType; //드랍 리턴

		return tType;
	}

	public void DropChangeColor(int DropID, DropFactory.DropColor color, DropFactory.StoneType type = DropFactory.StoneType.Normal, int wallCount = 0)
	{
		// An ID found nowhere in the grid leaves the grid unchanged.
		DropMapFutureInfo iCopy = FindStoneById(DropID);

		if (iCopy != null)
		{
			// Only stones whose colour is, by enum value, from Fire to Dark inclusive are
			// changed; any other colour leaves the cell as it is.
			if ((int)iCopy.Color >= (int)DropFactory.DropColor.Fire && (int)iCopy.Color <= (int)DropFactory.DropColor.Dark)
			{
				iCopy.Color = color;
				iCopy.StoneType = type;
				iCopy.WallCount = wallCount;
			}
		}
	}
}
