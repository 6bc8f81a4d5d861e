/*
 * Queues asset load requests and runs them one after another in a coroutine, waiting for each
 * loader's callback before starting the next. AddLoad overloads append AssetsLoadInfo entries, and
 * LoadStart works through the queue. It then loads the buffer direction effects, clears the queue
 * and calls Finish. DestroyEvent cancels a run in progress and drops queued requests without
 * calling any handler.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One queued request, whose useful fields depend on Type: IDs or sIDs for effects and sounds, ID
/// with FinishObj for MonsterBody, and ID, kind and FinishObjInt for PlayerMonsterBody.
/// </summary>
public class AssetsLoadInfo
{
	public AssetsLoadManager.LoadType Type;
	public int ID;
	public int kind;
	public int[] IDs;
	public string[] sIDs;

	public Handler Finish;
	public HandlerObject FinishObj;
	public HandlerObjectINT FinishObjInt;
}

public class AssetsLoadManager : AbstractManager<AssetsLoadManager> {

	public enum LoadType
	{
		StageStartEffect,
		StageStartSkillEfect,
		MonsterBody,
		PlayerMonsterBody,
		Thumbnail,
		SoundBGM,
		Sound,
		StageAttackEffect,
	}

	private List<AssetsLoadInfo> TypeList;
	private Coroutine Load;

	public AssetsLoadManager(){}

	public void AddLoad(LoadType type, int[] id, Handler Finish = null)
	{
		if(TypeList == null)
		{
			TypeList = new List<AssetsLoadInfo>();
		}
		AssetsLoadInfo info = new AssetsLoadInfo();
		info.Type = type;
		info.IDs = id;
		info.Finish = Finish;
		TypeList.Add(info);
	}

	public void AddLoad(LoadType type, string[] sid, Handler Finish = null)
	{
		if(TypeList == null)
		{
			TypeList = new List<AssetsLoadInfo>();
		}
		AssetsLoadInfo info = new AssetsLoadInfo();
		info.Type = type;
		info.sIDs = sid;
		info.Finish = Finish;
		TypeList.Add(info);
	}

	/// <summary>
	/// Always queues a MonsterBody request; the created body, or null when creation fails, is
	/// passed to Finish.
	/// </summary>
	public void AddLoad(int id, HandlerObject Finish)
	{
		if(TypeList == null)
		{
			TypeList = new List<AssetsLoadInfo>();
		}
		AssetsLoadInfo info = new AssetsLoadInfo();
		info.Type = LoadType.MonsterBody;
		info.ID = id;
		info.FinishObj = Finish;
		TypeList.Add(info);
	}

	/// <summary>
	/// Always queues a PlayerMonsterBody request; kind is handed back to Finish unchanged, with the
	/// body or null.
	/// </summary>
	public void AddLoad(int id, int kind, HandlerObjectINT Finish )
	{
		if(TypeList == null)
		{
			TypeList = new List<AssetsLoadInfo>();
		}
		AssetsLoadInfo info = new AssetsLoadInfo();
		info.Type = LoadType.PlayerMonsterBody;
		info.ID = id;
		info.kind = kind;
		info.FinishObjInt = Finish;
		TypeList.Add(info);
	}

	public void LoadStart(Handler Finish)
	{
		// Only a queue that was never created skips the coroutine; a queue emptied by an earlier
		// run still goes through it and loads the buffer direction effects again.
		if(TypeList != null)
		{
			Load = StartCoroutine(LoadCoroutine(Finish));
		}
		else
		{
			Finish();
		}
	}

	private IEnumerator LoadCoroutine(Handler Finish)
	{
		bool loop = true;

		int i = 0;

		while(i < TypeList.Count)
		{
			loop = true;
			switch(TypeList[i].Type)
			{
				case LoadType.StageStartEffect:
					AbstractManager<StageDamegeEffectManager>.GetInstance().EffectLoad(TypeList[i].IDs, ()=>
						{loop = false;});
					break;
				case LoadType.StageAttackEffect:
					AbstractManager<StageDamegeEffectManager>.GetInstance().AttackEffectLoad(TypeList[i].IDs, () =>
						{ loop = false; });
					break;
				case LoadType.StageStartSkillEfect:
					AbstractManager<StageEffectFactory>.GetInstance().SkillEffectLoad(TypeList[i].sIDs, ()=>
						{loop = false;});
					break;
				case LoadType.MonsterBody:
					// The callbacks read TypeList[i] when they fire, and i is advanced only after
					// the wait below, so they still address this request.
					AbstractManager<MonsterFactory>.GetInstance().CreateBody(TypeList[i].ID, (GameObject o)=>
						{loop = false; TypeList[i].FinishObj(o);}, ()=>
						{loop = false; TypeList[i].FinishObj(null);});
					break;
				case LoadType.PlayerMonsterBody:
					AbstractManager<MonsterFactory>.GetInstance().CreateBody(TypeList[i].ID, (GameObject o)=>
						{loop = false; TypeList[i].FinishObjInt(o, TypeList[i].kind);}, ()=>
						{loop = false; TypeList[i].FinishObjInt(null, TypeList[i].kind);});
					break;
				case LoadType.SoundBGM:
					for(int j = 0; j < TypeList[i].IDs.Length; ++j)
					{
						// Each ID is awaited before the next starts; a false return from the
						// download call skips the wait for that ID.
						loop = AbstractManager<SoundManager>.GetInstance().PreDownloadSoundGroup(TypeList[i].IDs[j], ()=>{loop = false;});
						while(loop)
						{
							yield return 0;
						}
					}
					loop = false;
					// Only the two sound cases invoke the request's own Finish, once all of its
					// groups are done.
					if(TypeList[i].Finish != null)
					{
						TypeList[i].Finish();
					}
					break;
				case LoadType.Sound:
					for(int j = 0; j < TypeList[i].sIDs.Length; ++j)
					{
						loop = AbstractManager<SoundManager>.GetInstance().PreDownloadSoundGroupByGroupName(TypeList[i].sIDs[j], 
							()=>{loop = false;});
						while(loop)
						{
							yield return 0;
						}
					}
					loop = false;
					if(TypeList[i].Finish != null)
					{
						TypeList[i].Finish();
					}
					break;
			}
			while(loop)
			{
				yield return 0;
			}
			++i;
		}

		loop = true;
		AbstractManager<BufferDirectionEffectManager>.GetInstance().EffectLoad(()=>{loop = false;});
		while(loop)
		{
			yield return 0;
		}

		Load = null;
		// The queue is emptied but kept, so later AddLoad calls reuse it.
		TypeList.Clear();
		Finish();
		yield break;
	}

	public void DestroyEvent()
	{
		if(Load != null)
		{
			StopCoroutine(Load);
			Load = null;
		}
		if(TypeList != null)
		{
			TypeList.Clear();
		}
	}
}
