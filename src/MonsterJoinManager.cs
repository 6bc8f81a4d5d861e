/*
 * Holds the selection state for combining monsters: one base monster and up to five material
 * monsters, identified by box ID. After materials are chosen, CheckPassiveSkillCount gathers the
 * base monster's added passive skills and every material passive skill under running keys. The Set
 * and Select methods then split those keys into skills to keep and skills to drop. JoinConnect
 * sends the selection to the server as comma-separated lists with the usual retry dialog and
 * stores the reply, which ResultReflection1 and then ResultReflection2 apply to player data while
 * recording the stat gains. Cost and preview stats are computed from the same box lists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MonsterJoinManager : AbstractManager<MonsterJoinManager>
{
	private int joinMonsterBoxID = 0;
	public int JoinMonsterBoxID{	get { return joinMonsterBoxID; }}

	private int selectMaterialMonsterCount;
	public int SelectMaterialMonsterCount{	get { return selectMaterialMonsterCount; }}

	private int materialMonsterMaxCount = 5;
	public int MaterialMonsterMaxCount{	get { return materialMonsterMaxCount; }}
	
	/// <summary>
	/// Ordered material box IDs without duplicates, capped at materialMonsterMaxCount; null until
	/// Initialize, which the add and remove methods rely on.
	/// </summary>
	private List<int> boxIDList;

	/// <summary>
	/// Keyed by a running counter assigned in CheckPassiveSkillCount. The two lists below hold
	/// these keys, never skill IDs, and split them into kept and dropped.
	/// </summary>
	private Dictionary<int, JoinPassiveSkillInfo> AddPassiveSkillDict;
	private List<int> AddPassiveSkillIDList;
	private List<int> RemovePassiveSkillIDList;
	private int AddPassiveSkillCountID = 0;

	private UnitCombineReceived Result;

    /// <summary>
    /// -1 means no selection, and values of zero or more are keys from AddPassiveSkillIDList.
    /// Values of -2 or less map to positions past the end of that list, as traced in
    /// GetNowSelectAddPassiveSkillNum.
    /// </summary>
    private int nowSelectAddID = 0;
    public int NowSelectAddID { get { return nowSelectAddID; } }

	/// <summary>
	/// Empties the material selection and counters but leaves the base box ID and the skill data as
	/// they were.
	/// </summary>
	public void Initialize()
	{
		if(boxIDList == null)
		{
			boxIDList = new List<int>();
		}
		else
		{
			boxIDList.Clear();
		}
		selectMaterialMonsterCount = 0;

		enableJoinMaterialCount = 0;
	}

	public void SetJoinMonster(int BoxID)
	{
		joinMonsterBoxID = BoxID;
	}
	/// <summary>
	/// Ignored when five materials are already chosen or the ID is already present, so repeated
	/// calls never grow the list past the cap.
	/// </summary>
	public void SetAddJoinMaterialMonster(int BoxID)
	{
		if(boxIDList.Count >= materialMonsterMaxCount)
			return;

		if(!boxIDList.Contains(BoxID))
		{
			boxIDList.Add(BoxID);
		}

		selectMaterialMonsterCount = boxIDList.Count;
	}
	public void SetRemoveJoinMaterialMonster(int BoxID)
	{
		if(boxIDList.Contains(BoxID))
		{
			// The position from GetSelectCountforBoxID is 1-based, hence the minus one.
			boxIDList.RemoveAt(GetSelectCountforBoxID(BoxID)-1);
		}

		selectMaterialMonsterCount = boxIDList.Count;
	}
	/// <summary>
	/// Only the first five input positions are examined, and a duplicate still uses up a position:
	/// input 1,1,2,3,4,5 keeps only 1,2,3,4.
	/// </summary>
	public void SetJoinMaterialMonster(int[] BoxID)
	{
		boxIDList.Clear();
		for(int i = 0 ; i < BoxID.Length ; i++)
		{
			if(i >= materialMonsterMaxCount)
				break;

			if(!boxIDList.Contains(BoxID[i]))
			{
				boxIDList.Add(BoxID[i]);
			}
		}

		selectMaterialMonsterCount = boxIDList.Count;
	}

	/// <summary>
	/// Returns the 1-based position of the box ID in the selection, or 0 when it is not selected.
	/// </summary>
	public int GetSelectCountforBoxID(int BoxID)
	{
		int num = 0;
		for(int i = 0 ; i < boxIDList.Count ; i++)
		{
			if(boxIDList[i] == BoxID)
			{
				num = i+1;
				break;
			}
		}
		return num;
	}
	public bool CheckSelectMonster(int BoxID)
	{
		return boxIDList.Contains(BoxID);
	}


	public int[] GetJoinMaterial()	{	return boxIDList.ToArray();	}

	private int enableJoinMaterialCount;
	public int EnableJoinMaterialCount{	get { return enableJoinMaterialCount; }}

	/// <summary>
	/// Rebuilds the candidate skills from scratch. Base monster entries come first and skip zero
	/// IDs, and every material passive skill follows without that filter. Example: base added
	/// skills 5,0,7 and one material with skill 3 give keys 0 and 1 for 5 and 7 and key 2 for 3,
	/// leaving the count at 3.
	/// </summary>
	public void CheckPassiveSkillCount()
	{
		if(AddPassiveSkillDict == null)
		{
			AddPassiveSkillDict = new Dictionary<int, JoinPassiveSkillInfo>();
		}
		else
		{
			AddPassiveSkillDict.Clear();
		}

		if(AddPassiveSkillIDList == null)
		{
			AddPassiveSkillIDList = new List<int>();

		}
		else
		{
			AddPassiveSkillIDList.Clear();
		}

		if(RemovePassiveSkillIDList == null)
		{
			RemovePassiveSkillIDList = new List<int>();
		}
		else
		{
			RemovePassiveSkillIDList.Clear();
		}


		AddPassiveSkillCountID = 0;

		BoxMonsterStatusInfo MainInfo = AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(joinMonsterBoxID);
		int[] MainAddPassiveSkill = MainInfo.MonsterStatus.AddPassiveSkillID;
		for(int i = 0; i < MainAddPassiveSkill.Length ; i++)
		{
			if(MainAddPassiveSkill[i] > 0)
			{
				AddPassiveSkillDict.Add(AddPassiveSkillCountID, new JoinPassiveSkillInfo(true, MainAddPassiveSkill[i], AddPassiveSkillCountID));
				AddPassiveSkillCountID++;
			}
		}

		//素材モンスター
		for(int i = 0 ; i < boxIDList.Count ; i++)
		{
			BoxMonsterStatusInfo JoinMonster = AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(boxIDList[i]);

			int[] JoinPassiveSkill = JoinMonster.MonsterStatus.PassiveSkillID();
			for(int j = 0 ; j < JoinPassiveSkill.Length ; j++)
			{
				AddPassiveSkillDict.Add(AddPassiveSkillCountID, new JoinPassiveSkillInfo(false, JoinPassiveSkill[j], AddPassiveSkillCountID));
				AddPassiveSkillCountID++;
			}
		}
	}

	public int AddPassiveSkillCount()
	{
		return AddPassiveSkillCountID;
	}

	/// <summary>
	/// Default split: base skills are kept and all material skills are dropped. Returns the kept
	/// keys.
	/// </summary>
	public int[] SetAddPassiveSkillInit()
	{
		AddPassiveSkillIDList.Clear();
		RemovePassiveSkillIDList.Clear();

		Dictionary<int, JoinPassiveSkillInfo>.KeyCollection  keys = AddPassiveSkillDict.Keys;  
		foreach(int key in keys)
		{
			if(AddPassiveSkillDict[key].Main)
			{
				AddPassiveSkillIDList.Add(key);
			}
			else
			{
				RemovePassiveSkillIDList.Add(key);
			}
		}

		return AddPassiveSkillIDList.ToArray();
	}

	/// <summary>
	/// Keeps the first MaxCount keys in the key collection's enumeration order and drops the rest,
	/// whether they came from the base monster or a material.
	/// </summary>
	public void SetAddPassiveSkillDirect(int MaxCount)
	{
		AddPassiveSkillIDList.Clear();
		RemovePassiveSkillIDList.Clear();
		
		Dictionary<int, JoinPassiveSkillInfo>.KeyCollection  keys = AddPassiveSkillDict.Keys;  
		int nowcount = 0;
		foreach(int key in keys)
		{
			if(nowcount >= MaxCount)
			{
				RemovePassiveSkillIDList.Add(key);
			}
			else
			{
				AddPassiveSkillIDList.Add(key);
			}
			nowcount++;
		}
	}

	public bool IsSkillUp
	{
		get;private set;
	}

	public int PlusHP	{	get;private set;	}
	public int PlusAtk	{	get;private set;	}
	public int PlusRec	{	get;private set;	}

	/// <summary>
	/// Maps kept keys back to their entries in kept order; needs CheckPassiveSkillCount to have
	/// filled the dictionary.
	/// </summary>
	public JoinPassiveSkillInfo[] GetAddPassiveSkillID()
	{
		List<JoinPassiveSkillInfo> ReturnValue = new List<JoinPassiveSkillInfo>();
		for(int i = 0 ; i < AddPassiveSkillIDList.Count ; i++)
		{
			ReturnValue.Add(AddPassiveSkillDict[AddPassiveSkillIDList[i]]);
		}

		return ReturnValue.ToArray();
	}

	public JoinPassiveSkillInfo[] GetRemovePassiveSkillInfo()
	{
		List<JoinPassiveSkillInfo> ReturnValue = new List<JoinPassiveSkillInfo>();
		for(int i = 0 ; i < RemovePassiveSkillIDList.Count ; i++)
		{
			ReturnValue.Add(AddPassiveSkillDict[RemovePassiveSkillIDList[i]]);
		}

		return ReturnValue.ToArray();
	}

    public void SelectPassiveSkillReset()
    {
        nowSelectAddID = -1;
    }

	public void SelectAddPassiveSkill(int AddID)
	{
        if (AddID != -1)
            nowSelectAddID = AddID;
	}

    /// <summary>
    /// Returns the selection's 1-based slot number. For a key, it is the key's position in the kept
    /// list plus one, or -1 if the key is absent. For -2 or less the slot is counted past the list:
    /// with three kept keys, -2 gives 4 and -3 gives 5. No selection gives -1.
    /// </summary>
    public int GetNowSelectAddPassiveSkillNum()
    {
        int selectListIndex = -1;
        if (nowSelectAddID != -1)
        {
            if (nowSelectAddID > -2)
            {
                for (int i = 0; i < AddPassiveSkillIDList.Count; i++)
                {
                    if (AddPassiveSkillIDList[i] == nowSelectAddID)
                    {
                        selectListIndex = i + 1;
                        break;
                    }
                }
            }
            else
            {
                selectListIndex = (nowSelectAddID + 2) * -1 + AddPassiveSkillIDList.Count + 1;
            }
        }

        return selectListIndex;
    }


    /// <summary>
    /// When the selection is a kept key, that key moves to the dropped list; a selection of -2 or
    /// less moves nothing out. In both cases AddID moves from the dropped list into the kept list
    /// and the selection is cleared. With no selection nothing changes.
    /// </summary>
    public void SelectRemovePassiveSkill(int AddID)
	{
        if (nowSelectAddID != -1)
        {
            //メインスキルを抜く選択
            if (nowSelectAddID > -2)
            {
                AddPassiveSkillIDList.RemoveAll(s => s == nowSelectAddID);
                RemovePassiveSkillIDList.Add(nowSelectAddID);
            }

            AddPassiveSkillIDList.Add(AddID);
            RemovePassiveSkillIDList.RemoveAll(s => s == AddID);

            nowSelectAddID = -1;
        }
	}


	public void JoinConnect(Handler Finish, HandlerINT Error)
	{
		StartCoroutine(JoinConnectCoroutine(Finish, Error));
	}
	private IEnumerator JoinConnectCoroutine(Handler Finish, HandlerINT Error)
	{
		Result = null;

		// Skills to learn are the kept ones that came from materials, and skills to remove are the
		// dropped ones that belong to the base monster. Kept base skills and dropped material
		// skills need no entry in the request.
		List<int> MaterialAddSkillIDList = new List<int>();

		//マテリアル用　合成の増減
		for(int i = 0 ; i < AddPassiveSkillIDList.Count ; i++)
		{
			JoinPassiveSkillInfo Info = AddPassiveSkillDict[AddPassiveSkillIDList[i]];
			if(!Info.Main)
			{
				MaterialAddSkillIDList.Add(Info.SkillID);
			}
		}
		string MainSkillAddText = string.Empty;
		if(MaterialAddSkillIDList.Count > 0)
		{
			for(int i = 0 ; i < MaterialAddSkillIDList.Count ; i++)
			{
				MainSkillAddText += MaterialAddSkillIDList[i].ToString();
				if(i+1 < MaterialAddSkillIDList.Count)
				{
					MainSkillAddText += ",";
				}
			}
		}

		//メイン用　合成の増減
		List<int> MainRemoveSkillIDList = new List<int>();
		for(int i = 0 ; i < RemovePassiveSkillIDList.Count ; i++)
		{
			JoinPassiveSkillInfo Info = AddPassiveSkillDict[RemovePassiveSkillIDList[i]];
			if(Info.Main)
			{
				MainRemoveSkillIDList.Add(Info.SkillID);
			}
		}
		string MainSkillRemoveText = string.Empty;
		if(MainRemoveSkillIDList.Count > 0)
		{
			for(int i = 0 ; i < MainRemoveSkillIDList.Count ; i++)
			{
				MainSkillRemoveText += MainRemoveSkillIDList[i].ToString();
				if(i+1 < MainRemoveSkillIDList.Count)
				{
					MainSkillRemoveText += ",";
				}
			}
		}

		//マテリアル
		string MaterialText = string.Empty;
		for(int i = 0 ; i < boxIDList.Count ; i++)
		{
			// Box IDs are sent one higher than they are stored here, for materials and for the
			// base monster alike.
			MaterialText += (boxIDList[i] + 1).ToString();
			if(i+1 < boxIDList.Count)
			{
				MaterialText += ",";
			}
		}


		UnitCombinePost post = new UnitCombinePost();
		post.SetUserUnitsNumber(joinMonsterBoxID+1);
		post.SetMaterialUserUnitsNumberCsv(MaterialText);
		post.SetLearnPassiveSkillMastersIdCsv(MainSkillAddText);
		post.SetRemovePassiveSkillMastersIdCsv(MainSkillRemoveText);
        AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
		UnitCombineReceived Value = null;
		int errornum = 0;
		bool loop = true;

		// Here a missing reply counts as a failure as well as a nonzero code. Choosing None in the
		// dialog leaves the failure in place, so Error runs below; BackToTitle exits without
		// calling either callback.
		while (true)
		{
			errornum = 0;
			loop = true;
			
			AbstractManager<APIManager>.GetInstance().UnitCombine(
				(UnitCombineReceived receive) =>
				{
					Value = receive;
					loop = false;
				},
				(int e) =>
				{
					errornum = e;
					loop = false;
				},
				post);
			while(loop) { yield return 0; }
			
			if(errornum != 0 || Value == null)
			{
				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

				bool e_loop = true;
				ErrorExecute retry = ErrorExecute.None;
				AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck(errornum, delegate(ErrorExecute x)
				{
					retry = x;
					e_loop = false;
				});
				while (e_loop) { yield return 0;}
				
				if (retry == ErrorExecute.BackToTitle)
				{
					yield break;
				}
				else if (retry == ErrorExecute.None)
				{
					break;
				}
				else
				{
					AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
				}
			}
			else
			{
				break;
			}
		}
		
		
        // Closes the connecting window on every path that gets here, success or error.
        AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
		
		
		if(errornum != 0 || Value == null)
		{
			Error.Invoke(errornum);
		}
		else
		{
			Result = Value;
			Finish.Invoke();
		}
	}

	public void ResultReflection1()
	{
		if(Result != null)
		{
			AbstractManager<PlayerInfoManager>.GetInstance().InitializeUserData(Result.UserStatus);
		}
	}
	/// <summary>
	/// Reads the base monster before and after reloading the box so it can diff them, then clears
	/// Result. Call ResultReflection1 first, because after this call it finds no result to apply.
	/// The gains use the same weights as GetJoinMonsterStatus: one HP plus is 10, ATK 5, REC 3.
	/// </summary>
	public void ResultReflection2()
	{
		if(Result != null)
		{
			BoxMonsterStatusInfo OldMonster = AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(joinMonsterBoxID);

			AbstractManager<PlayerInfoManager>.GetInstance().InitializeBoxMonster(Result.UserUnits);

			BoxMonsterStatusInfo NewMonster = AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(joinMonsterBoxID);
			
			IsSkillUp = NewMonster.MonsterStatus.ActiveSkillLevel > OldMonster.MonsterStatus.ActiveSkillLevel;
			PlusHP = (NewMonster.MonsterStatus.HPPlus - OldMonster.MonsterStatus.HPPlus) * 10;
			PlusAtk = (NewMonster.MonsterStatus.ATKPlus - OldMonster.MonsterStatus.ATKPlus) * 5;
			PlusRec = (NewMonster.MonsterStatus.RECPlus - OldMonster.MonsterStatus.RECPlus) * 3;

			Result = null;
		}
	}
	

	/// <summary>
	/// Returns materials that can be combined into the base monster first, followed by those that
	/// cannot; the base monster itself is left out.
	/// </summary>
	public BoxMonsterStatusInfo[] CheckBoxInfoForJoinMaterial()
	{
		BoxMonsterStatusInfo[] value = AbstractManager<BoxManager>.GetInstance().GetNowBoxInfo(BoxManager.SortCalledScreenType.MaterialSelect);
		
		List<BoxMonsterStatusInfo> TempList = new List<BoxMonsterStatusInfo>();
		List<BoxMonsterStatusInfo> DisableList = new List<BoxMonsterStatusInfo>();

		//合成ベースモンスター情報
		BoxMonsterStatusInfo JoinMonsterInfo = AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(joinMonsterBoxID);

		enableJoinMaterialCount = 0;

		for(int i = 0 ; i < value.Length ; i++)
		{
			if(value[i].BoxID != joinMonsterBoxID)
			{
				if(CheckEnableJoinMonster(JoinMonsterInfo, value[i]))
				{
					TempList.Add(value[i]);
				}
				else
				{
					DisableList.Add(value[i]);
				}
			}
		}

		if(TempList != null && DisableList != null)
		{
			if(DisableList.Count > 0)
			{
				enableJoinMaterialCount = TempList.Count;
				TempList.AddRange(DisableList);
			}
		}

		return TempList.ToArray();


	}

	/// <summary>
	/// Monsters in a team, set as helper or marked favourite are never usable. Otherwise any one of
	/// these makes them usable: the same picture book ID, the same active skill ID, at least one
	/// passive skill, or any positive plus value.
	/// </summary>
	public bool CheckEnableJoinMonster(BoxMonsterStatusInfo JoinMonsterInfo, BoxMonsterStatusInfo info)
	{

		bool ReturnValue = false;
		
		if(!info.TeamIn && !info.MyHelperIn && !info.MonsterStatus.IsFavorite)
		{
			if(info.MonsterStatus.baseStatus.PictureBookID == JoinMonsterInfo.MonsterStatus.baseStatus.PictureBookID)
			{
				ReturnValue = true;
			}

			if(info.MonsterStatus.baseStatus.ActiveSkillID == JoinMonsterInfo.MonsterStatus.baseStatus.ActiveSkillID)
			{
				ReturnValue = true;
			}

			if(info.MonsterStatus.PassiveSkillCount() > 0)
			{
				ReturnValue = true;
			}
			
			if(info.MonsterStatus.ATKPlus > 0 || info.MonsterStatus.HPPlus > 0 || info.MonsterStatus.RECPlus > 0)
			{
				ReturnValue = true;
			}

		}
		
		return ReturnValue;
	}
	
	/// <summary>
	/// Cost is the sum of the materials' JointPoint times the material count, plus 1000 per plus
	/// point on the base and materials together. Example: two materials worth 100 and 200 with a
	/// base plus total of 3 give 300 times 2 plus 3000, which is 3600.
	/// </summary>
	public int GetUseMoney()
	{
		BoxMonsterStatusInfo info = AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(joinMonsterBoxID);
		int ReturnValue = 0;
		int factor = 1;
		
		int PlusValue = info.MonsterStatus.ATKPlus +info.MonsterStatus.HPPlus + info.MonsterStatus.RECPlus;
		
		int PlusFactor = 1000;
		
		for (int i = 0; i < boxIDList.Count; i++)
		{
			int tempID = boxIDList[i];
			BoxMonsterStatusInfo tempInfo = AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(tempID);
			
			ReturnValue += tempInfo.MonsterStatus.baseStatus.JointPoint;
			
			PlusValue += tempInfo.MonsterStatus.ATKPlus;
			PlusValue += tempInfo.MonsterStatus.HPPlus;
			PlusValue += tempInfo.MonsterStatus.RECPlus;
		}
		
		factor = boxIDList.Count;
		
		return ReturnValue * factor + PlusValue * PlusFactor;
	}
	
	/// <summary>
	/// Preview after combining. Each plus total is the base plus all materials, capped at 100, then
	/// scaled by 10, 5 and 3. Example: HP plus 60 on the base and 50 on a material caps at 100 and
	/// shows 1000.
	/// </summary>
	public void GetJoinMonsterStatus(out int HP,out int HPPlus,out int HPPlusValue,out int ATK,out int ATKPlus,out int ATKPlusValue,out int REC,out int RECPlus,out int RECPlusValue)
	{
		BoxMonsterStatusInfo info = AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(joinMonsterBoxID);
		
		HP = info.MonsterStatus.NowHP();
		ATK = info.MonsterStatus.NowATK();
		REC = info.MonsterStatus.NowREC();
		
		
		HPPlus = info.MonsterStatus.HPPlus;
		ATKPlus = info.MonsterStatus.ATKPlus;
		RECPlus = info.MonsterStatus.RECPlus;
		
		for (int i = 0 ; i < boxIDList.Count ; i++)
		{
			int tempID = boxIDList[i];
			BoxMonsterStatusInfo tempInfo = AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(tempID);
			HPPlus += tempInfo.MonsterStatus.HPPlus;
			ATKPlus += tempInfo.MonsterStatus.ATKPlus;
			RECPlus += tempInfo.MonsterStatus.RECPlus;
		}
		
		if(HPPlus > 100)
		{
			HPPlus = 100;
		}
		if(ATKPlus > 100)
		{
			ATKPlus = 100;
		}
		if(RECPlus > 100)
		{
			RECPlus = 100;
		}

		HPPlusValue = HPPlus * 10;
		ATKPlusValue = ATKPlus * 5;
		RECPlusValue = RECPlus * 3;
	}
}

/// <summary>
/// One candidate skill: whether it came from the base monster, its skill master ID, and its key in
/// the candidate dictionary.
/// </summary>
public class JoinPassiveSkillInfo
{
	public bool Main;
	public int SkillID;
	public int AddID;

	public JoinPassiveSkillInfo(bool main, int skillID, int addID)
	{
		Main = main;
		SkillID = skillID;
		AddID = addID;
	}
}
