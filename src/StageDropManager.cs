using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The board of stones: which stone (by ID) lies in each cell [line, lane], which cells enemies
/// cover, and the stone objects. Stones fall along their line towards the last lane (the first
/// with DOWNANGLERIGHT), and new stones slide in from the other end into the empty cells.
/// </summary>
public class StageDropManager : AbstractManager<StageDropManager>
{
	private DropMapFutureInfo[,] DropMap;
	private bool[,] EnemyMap;
	private Dictionary<int, StageDropsObject> Drops = new Dictionary<int, StageDropsObject>();
	private int MaxLine;
	private int MaxLane;
	private Camera ViewCamera;
	private int NeedleID;
	private int NextStoneID = 0;

	private bool CreateFlg = false;
	private bool DownUpdateFlg = false;
	private bool DropTouchFlg = true;
	private bool EnterTriggerFlg = false;

	private List<DropFactory.DropColor> EnableColors = new List<DropFactory.DropColor>();

	/// <summary>
	/// While set, a stone that an enemy runs into is broken.
	/// </summary>
	public bool DropTriggerFlg { get; set; }

	/// <summary>
	/// Makes an empty board of line × lane cells.
	/// </summary>
	public void InitController(int lane, int line, Camera viewCamera, int needleID)
	{
		foreach (StageDropsObject obj in Drops.Values)
		{
			obj.Destroy();
		}
		Drops.Clear();
		MaxLine = line;
		MaxLane = lane;
		ViewCamera = viewCamera;
		NeedleID = needleID;
		DropMap = new DropMapFutureInfo[line, lane];
		EnemyMap = new bool[line, lane];
		for (int li = 0; li < line; li++)
		{
			for (int la = 0; la < lane; la++)
			{
				DropMap[li, la] = new DropMapFutureInfo(-1, DropFactory.DropColor.None, li, la, DropFactory.StoneType.Normal, 0);
			}
		}
		CreateFlg = false;
		DownUpdateFlg = false;
		DropTouchFlg = true;
	}

	/// <summary>
	/// The colours new stones may take.
	/// </summary>
	public void SetDropColor(bool fire, bool water, bool wood, bool light, bool dark, bool rainbow)
	{
		EnableColors.Clear();
		if (fire) EnableColors.Add(DropFactory.DropColor.Fire);
		if (water) EnableColors.Add(DropFactory.DropColor.Water);
		if (wood) EnableColors.Add(DropFactory.DropColor.Wood);
		if (light) EnableColors.Add(DropFactory.DropColor.Light);
		if (dark) EnableColors.Add(DropFactory.DropColor.Dark);
		if (rainbow) EnableColors.Add(DropFactory.DropColor.RainBow);
	}

	public bool CheckEnableDropColor(DropFactory.DropColor color)
	{
		return EnableColors.Contains(color);
	}

	private int LaneCount(int li)
	{
		// Odd lines are shifted half a cell and hold one lane less.
		return MaxLane - AbstractManager<DropFactory>.GetInstance().CheckHEXLineLevel(li);
	}

	private bool InMap(int li, int la)
	{
		return DropMap != null && 0 <= li && li < MaxLine && 0 <= la && la < LaneCount(li);
	}

	/// <summary>
	/// The stone ID in a cell; -1 for an empty cell, an enemy's cell or a cell off the board.
	/// </summary>
	public int FindStone(int li, int la)
	{
		return InMap(li, la) ? DropMap[li, la].ID : -1;
	}

	public StageDropsObject GetDropStatus(int id)
	{
		StageDropsObject obj;
		Drops.TryGetValue(id, out obj);
		return obj;
	}

	/// <summary>
	/// The cell of a stone as (lane, line), or (-1, -1) when it is not on the board.
	/// </summary>
	public Vector2 GetDropPosition(int id)
	{
		DropMapFutureInfo cell = FindCell(id);
		return cell != null ? new Vector2(cell.Lane, cell.Line) : new Vector2(-1, -1);
	}

	private DropMapFutureInfo FindCell(int id)
	{
		if (DropMap == null || id == -1)
		{
			return null;
		}
		for (int li = 0; li < MaxLine; li++)
		{
			for (int la = 0; la < MaxLane; la++)
			{
				if (DropMap[li, la].ID == id)
				{
					return DropMap[li, la];
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Whether cell 2 touches cell 1 on the hex board.
	/// </summary>
	public bool NextDropCheck(int li1, int la1, int li2, int la2)
	{
		int level = AbstractManager<DropFactory>.GetInstance().CheckHEXLineLevel(li1);
		WavEnemyManager.HexPos[,] around = AbstractManager<WavEnemyManager>.GetInstance().HexAroundLPos;
		for (int n = 1; n < around.GetLength(1); n++)
		{
			if (li1 + around[level, n].dy == li2 && la1 + around[level, n].dx == la2)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Marks (DropColor.Enemy) or frees (any other colour) the cells an enemy of this size covers
	/// around (li, la).
	/// </summary>
	public void SetEnemyMap(int li, int la, MonsterSizeDefine.MonsterSize size, DropFactory.DropColor color)
	{
		if (EnemyMap == null)
		{
			return;
		}
		MonsterSize_StoneMapStatus ss = MonsterSizeDefine.StoneMapStatus[(int)size];
		bool lv0 = AbstractManager<DropFactory>.GetInstance().CheckHEXLineLevel(li) == 0;
		int[] lines = lv0 ? ss.Lines_lv0 : ss.Lines_lv1;
		int[] lanes = lv0 ? ss.Lanes_lv0 : ss.Lanes_lv1;
		for (int i = 0; i < lines.Length; i++)
		{
			if (InMap(li + lines[i], la + lanes[i]))
			{
				EnemyMap[li + lines[i], la + lanes[i]] = color == DropFactory.DropColor.Enemy;
			}
		}
	}

	// ---- creating and falling

	public void CreateStart()
	{
		CreateFlg = true;
	}

	public void CreateOff()
	{
		CreateFlg = false;
	}

	public void DownUpdateStart()
	{
		DownUpdateFlg = true;
	}

	public void DownUpdateoff()
	{
		DownUpdateFlg = false;
	}

	private void Update()
	{
		if (DropMap == null)
		{
			return;
		}
		if (DownUpdateFlg && AbstractManager<NewGameManager>.GetInstance().DOWNDROP)
		{
			DownDrops();
		}
		if (CreateFlg)
		{
			CreateDrops();
		}
		foreach (StageDropsObject obj in Drops.Values)
		{
			obj.DropUpdateFlg = DownUpdateFlg;
		}
	}

	private int DownDirection()
	{
		return AbstractManager<NewGameManager>.GetInstance().DOWNANGLERIGHT ? -1 : 1;
	}

	/// <summary>
	/// Stones of a line that is not moving close up towards its end; enemy cells stay in place
	/// and stop the stones behind them.
	/// </summary>
	private void DownDrops()
	{
		int dir = DownDirection();
		for (int li = 0; li < MaxLine; li++)
		{
			int count = LaneCount(li);
			bool moving = false;
			for (int la = 0; la < count; la++)
			{
				StageDropsObject obj = GetDropStatus(DropMap[li, la].ID);
				moving |= obj != null && obj.AnimationCheck();
			}
			if (moving)
			{
				continue;
			}
			int end = dir > 0 ? count - 1 : 0;
			int target = end;
			for (int la = end; la >= 0 && la < count; la -= dir)
			{
				if (EnemyMap[li, la])
				{
					target = la - dir;
				}
				else if (DropMap[li, la].ID != -1)
				{
					if (la != target)
					{
						DropMap[li, target].CopyToDelete(DropMap[li, la]);
					}
					target -= dir;
				}
			}
		}
	}

	/// <summary>
	/// Every empty cell gets a new stone, which slides in from the start of its line.
	/// </summary>
	private void CreateDrops()
	{
		if (EnableColors.Count == 0)
		{
			return;
		}
		int dir = DownDirection();
		for (int li = 0; li < MaxLine; li++)
		{
			int count = LaneCount(li);
			int start = dir > 0 ? 0 : count - 1;
			int order = 0;
			for (int la = count - 1 - start; la >= 0 && la < count; la -= dir)
			{
				if (EnemyMap[li, la] || DropMap[li, la].ID != -1)
				{
					continue;
				}
				DropFactory.DropColor color = EnableColors[UnityEngine.Random.Range(0, EnableColors.Count)];
				StageDropsObject obj = MakeStone(li, la, color, DropFactory.StoneType.Normal, 0);
				obj.StartDropStone(li, start, order, null, () => { });
				order++;
			}
		}
	}

	private StageDropsObject MakeStone(int li, int la, DropFactory.DropColor color, DropFactory.StoneType type, int wallCount)
	{
		DropFactory factory = AbstractManager<DropFactory>.GetInstance();
		GameObject go = color == DropFactory.DropColor.RainBow ? factory.MakeRainbow() : factory.MakeDrop();
		int id = NextStoneID++;
		float downCount = AbstractManager<GameDefineManager>.GetInstance().DropDownFrame * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul();
		StageDropsObject obj = new StageDropsObject(go, color, la, li, id, ViewCamera, downCount, NeedleID, type, wallCount);
		obj.DropTouchEvent = DropTouchEvent;
		obj.OnTriggerHander = DropTriggerEvent;
		obj.ThisDropButton.enabled = DropTouchFlg;
		obj.DropUpdateFlg = DownUpdateFlg;
		Drops.Add(id, obj);
		DropMapFutureInfo cell = DropMap[li, la];
		cell.ID = id;
		cell.Color = color;
		cell.StoneType = type;
		cell.WallCount = wallCount;
		return obj;
	}

	private void DropTouchEvent(int id)
	{
		AbstractManager<ButtonManager>.GetInstance().ButtonHandler((int)ButtonManager.ButtonType.Stage_Stone, id);
	}

	private void DropTriggerEvent(int id)
	{
		if (DropTriggerFlg || EnterTriggerFlg)
		{
			DeleteStone(id);
		}
	}

	/// <summary>
	/// Whether stones are still moving or cells still wait to be filled or closed up.
	/// </summary>
	public bool DropAnimationCheck()
	{
		foreach (StageDropsObject obj in Drops.Values)
		{
			if (obj.AnimationCheck())
			{
				return true;
			}
		}
		if (DropMap == null)
		{
			return false;
		}
		int dir = DownDirection();
		bool down = DownUpdateFlg && AbstractManager<NewGameManager>.GetInstance().DOWNDROP;
		for (int li = 0; li < MaxLine; li++)
		{
			int count = LaneCount(li);
			bool empty = false;
			for (int la = dir > 0 ? count - 1 : 0; la >= 0 && la < count; la -= dir)
			{
				if (EnemyMap[li, la])
				{
					empty = false;
				}
				else if (DropMap[li, la].ID == -1)
				{
					if (CreateFlg && EnableColors.Count > 0)
					{
						return true;
					}
					empty = true;
				}
				else if (empty && down)
				{
					return true;
				}
			}
		}
		return false;
	}

	// ---- removing stones

	private void ClearCell(int id)
	{
		DropMapFutureInfo cell = FindCell(id);
		if (cell != null)
		{
			cell.ID = -1;
			cell.Color = DropFactory.DropColor.None;
			cell.StoneType = DropFactory.StoneType.Normal;
			cell.WallCount = 0;
		}
	}

	/// <summary>
	/// Takes a stone off the board; its object stays until StoneObjDelete.
	/// </summary>
	public void StoneObjMapDelete(int id)
	{
		ClearCell(id);
	}

	public void StoneObjDelete(int id)
	{
		StageDropsObject obj = GetDropStatus(id);
		if (obj != null)
		{
			obj.DeleteEvent();
			obj.Destroy();
			Drops.Remove(id);
		}
		ClearCell(id);
	}

	/// <summary>
	/// Breaks a stone: it leaves the board at once and its object after the break animation.
	/// </summary>
	public void DeleteStone(int id)
	{
		StageDropsObject obj = GetDropStatus(id);
		ClearCell(id);
		if (obj == null)
		{
			return;
		}
		Drops.Remove(id);
		obj.DeleteEvent();
		obj.StartDeleteAnimation(AbstractManager<GameDefineManager>.GetInstance().DropPopBornAnimationFrame / 2, () =>
		{
			obj.Destroy();
		});
	}

	/// <summary>
	/// Removes a stone without the break animation.
	/// </summary>
	public void DeleteStoneforMap(int id)
	{
		StoneObjDelete(id);
	}

	/// <summary>
	/// Empties the cells whose stone object is gone.
	/// </summary>
	public void SetDropMap()
	{
		for (int li = 0; li < MaxLine; li++)
		{
			for (int la = 0; la < MaxLane; la++)
			{
				if (DropMap[li, la].ID != -1 && !Drops.ContainsKey(DropMap[li, la].ID))
				{
					ClearCell(DropMap[li, la].ID);
				}
			}
		}
	}

	/// <summary>
	/// Clears the board with the clear animation of each stone.
	/// </summary>
	public void AllDropClear()
	{
		List<StageDropsObject> list = new List<StageDropsObject>(Drops.Values);
		Drops.Clear();
		for (int i = 0; i < list.Count; i++)
		{
			ClearCell(list[i].StoneID);
			list[i].DeleteEvent();
			list[i].DeleteAnimation((obj) => { obj.Destroy(); });
		}
	}

	/// <summary>
	/// A rainbow stone pops up in the cell; Finish is called when it is out. Returns its ID.
	/// </summary>
	public int RainbowDropPop(int li, int la, Handler Finish)
	{
		StageDropsObject obj = MakeStone(li, la, DropFactory.DropColor.RainBow, DropFactory.StoneType.Normal, 0);
		obj.StartBornAnimation(AbstractManager<GameDefineManager>.GetInstance().DropPopBornAnimationFrame, Finish);
		return obj.StoneID;
	}

	public void DropChangeColor(int id, DropFactory.DropColor color, DropFactory.StoneType type, int wallCount)
	{
		StageDropsObject obj = GetDropStatus(id);
		if (obj == null)
		{
			return;
		}
		obj.ChangeSpriteColor(color, type, wallCount);
		DropMapFutureInfo cell = FindCell(id);
		if (cell != null)
		{
			cell.Color = color;
			cell.StoneType = type;
			cell.WallCount = wallCount;
		}
	}

	public void DropForceAnimation(bool flg, int id)
	{
		StageDropsObject obj = GetDropStatus(id);
		if (obj != null)
		{
			obj.DropForceAnimationFlg = flg;
		}
	}

	// ---- light and touch

	/// <summary>
	/// Lights the stones that can join the chain (touched ones, rainbow ones, and those of its
	/// colour and type) and dims the rest.
	/// </summary>
	public void SetLightUpDropUpdate(TouchColliderInfo[] touchList, DropFactory.DropColor color, DropFactory.StoneType type)
	{
		List<int> touched = new List<int>();
		for (int i = 0; i < touchList.Length; i++)
		{
			if (touchList[i].TouchType == 0)
			{
				touched.Add(touchList[i].TouchID);
			}
		}
		foreach (StageDropsObject obj in Drops.Values)
		{
			bool lit = touched.Contains(obj.StoneID)
				|| color == DropFactory.DropColor.RainBow
				|| obj.thisColor == DropFactory.DropColor.RainBow
				|| (obj.thisColor == color && obj.crntType == type);
			if (lit)
			{
				obj.SetToEnable();
			}
			else
			{
				obj.SetToDisable();
			}
		}
	}

	public void SetLightUpDropUpdate()
	{
		foreach (StageDropsObject obj in Drops.Values)
		{
			obj.SetToEnable();
		}
	}

	/// <summary>
	/// Dims the given stones, or all of them for null or no argument.
	/// </summary>
	public void SetLightDownDrop(int[] ids = null)
	{
		foreach (StageDropsObject obj in Drops.Values)
		{
			if (ids == null || System.Array.IndexOf(ids, obj.StoneID) >= 0)
			{
				obj.SetToDisable();
			}
		}
	}

	public void AllDisableAddColor()
	{
		foreach (StageDropsObject obj in Drops.Values)
		{
			obj.SetDisableAddColor();
		}
	}

	/// <summary>
	/// Shows the chain's glow on the given stones only, all in step.
	/// </summary>
	public void SetEmissionActive(int[] ids)
	{
		int frame = -1;
		foreach (StageDropsObject obj in Drops.Values)
		{
			if (obj.Emission != null && obj.Emission.activeInHierarchy)
			{
				frame = obj.GetEmissionFrame();
				break;
			}
		}
		foreach (StageDropsObject obj in Drops.Values)
		{
			obj.EmissionActive(System.Array.IndexOf(ids, obj.StoneID) >= 0, frame);
		}
	}

	public void SetDropTouchFlg(bool flg)
	{
		DropTouchFlg = flg;
		foreach (StageDropsObject obj in Drops.Values)
		{
			obj.ThisDropButton.enabled = flg;
		}
	}

	public void SetEnterTriggerFlg(bool flg)
	{
		EnterTriggerFlg = flg;
	}

	// ---- whole board

	public void DropActiveOn(bool flg)
	{
		foreach (StageDropsObject obj in Drops.Values)
		{
			obj.Drop.SetActive(flg);
		}
	}

	/// <summary>
	/// Breaks every stone at the end of a wave; Finish is called when all are gone.
	/// </summary>
	public void DropActiveOff(Handler Finish)
	{
		List<int> ids = new List<int>(Drops.Keys);
		int rest = ids.Count;
		if (rest == 0)
		{
			Finish();
			return;
		}
		for (int i = 0; i < ids.Count; i++)
		{
			StageDropsObject obj = Drops[ids[i]];
			ClearCell(ids[i]);
			Drops.Remove(ids[i]);
			obj.DeleteEvent();
			obj.StartDeleteAnimation(AbstractManager<GameDefineManager>.GetInstance().DropPopBornAnimationFrame / 2, () =>
			{
				obj.Destroy();
				rest--;
				if (rest == 0)
				{
					Finish();
				}
			});
		}
	}

	/// <summary>
	/// The tutorial board: line 3 all fire, the other lines in turn of the other colours.
	/// </summary>
	public void SetTutorialMap(int no)
	{
		DropFactory.DropColor[] others = new DropFactory.DropColor[] { DropFactory.DropColor.Water, DropFactory.DropColor.Wood, DropFactory.DropColor.Light, DropFactory.DropColor.Dark };
		for (int li = 0; li < MaxLine; li++)
		{
			for (int la = 0; la < LaneCount(li); la++)
			{
				int id = DropMap[li, la].ID;
				if (id != -1)
				{
					DropChangeColor(id, li == 3 ? DropFactory.DropColor.Fire : others[(li + la + no) % others.Length], DropFactory.StoneType.Normal, 0);
				}
			}
		}
	}

	// ---- saving for a resumed quest

	public ExportDropMapFutureInfo DropMapFutureExport()
	{
		ExportDropMapFutureInfo info = new ExportDropMapFutureInfo();
		List<ExportDropMapFutureModel> list = new List<ExportDropMapFutureModel>();
		for (int li = 0; li < MaxLine; li++)
		{
			for (int la = 0; la < MaxLane; la++)
			{
				DropMapFutureInfo cell = DropMap[li, la];
				if (cell.ID == -1)
				{
					continue;
				}
				ExportDropMapFutureModel m = new ExportDropMapFutureModel();
				m.Line = li;
				m.Lane = la;
				m.ID = cell.ID;
				m.Active = true;
				m.Color = cell.Color;
				m.StoneType = cell.StoneType;
				m.WallCount = cell.WallCount;
				list.Add(m);
			}
		}
		info.Drops = list.ToArray();
		info.StoneCreateUpdate = CreateFlg;
		info.StoneDownUpdate = DownUpdateFlg;
		info.DOWNDROP = AbstractManager<NewGameManager>.GetInstance().DOWNDROP;
		return info;
	}

	public void DropMapFutureImport(ExportDropMapFutureInfo info)
	{
		foreach (StageDropsObject obj in Drops.Values)
		{
			obj.Destroy();
		}
		Drops.Clear();
		for (int li = 0; li < MaxLine; li++)
		{
			for (int la = 0; la < MaxLane; la++)
			{
				DropMap[li, la].ID = -1;
			}
		}
		for (int i = 0; i < info.Drops.Length; i++)
		{
			ExportDropMapFutureModel m = info.Drops[i];
			if (m.Active && InMap(m.Line, m.Lane))
			{
				MakeStone(m.Line, m.Lane, m.Color, m.StoneType, m.WallCount);
			}
		}
		CreateFlg = info.StoneCreateUpdate;
		DownUpdateFlg = info.StoneDownUpdate;
		AbstractManager<NewGameManager>.GetInstance().DOWNDROP = info.DOWNDROP;
	}
}
