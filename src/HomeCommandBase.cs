/*
 * Runs home-screen commands that each perform one action and then report completion through the
 * Finish handler they are given. Exec starts a coroutine, either on the MonoBehaviour stored by
 * SetCoroutineObject or on the passed model. The coroutine starts a manager call whose callback
 * clears a local flag, and it yields once per frame until that happens. Commands that raise
 * screen-level events read the HomeCommandEvent stored by AddEvent, so AddEvent, and
 * SetCoroutineObject where CoroutineObject is used, must run before Exec. HomeCommandEvent and
 * HomeViewCommandEvent only hold delegate fields, which this code reads but never assigns.
 */
using UnityEngine;
using System.Collections;	// IEnumratorを使う場合に必要
using System;	// Action<T>を使う場合に必要
using System.Collections.Generic;

public class HomeCommand95 : HomeCommandBase
{
	public override int ID { get {return 94;} }

	/// <summary>
	/// Only kind[0] is read, so kind must hold at least one element; the other arguments are
	/// ignored.
	/// </summary>
	public override void Exec(HomeInnerModel model , int[] kind ,HomeFactory.HomeScreenType type ,int StateID ,tk2dButton CallButton ,Handler Finish)
	{
		CoroutineObject.StartCoroutine(ExecCroutine(kind[0],Finish));
	}
	/// <summary>
	/// Two asynchronous steps run in order: the trial acceptance for the current tab, then a main
	/// view refresh. The flag is reset between them, so each wait ends only when its own callback
	/// fires.
	/// </summary>
	private IEnumerator ExecCroutine(int kind , Handler Finish)
	{
		bool loop = true;

		AbstractManager<TrialManager>.GetInstance().TrialAcceptance(AbstractManager<TrialManager>.GetInstance().GetNowTab() ,kind , new Handler(()=>{
				loop = false;
			}));

		// Yielding 0 resumes on the next frame; if the callback never runs, this loop never ends
		// and Finish is never called.
		while(loop)
		{
			yield return 0;
		}

		loop = true;

		AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain(false,true,new Handler(()=>{
				loop = false;
			}) ,true);

		while(loop)
		{
			yield return 0;
		}
		Finish();
	}
}

public class HomeCommand96 : HomeCommandBase
{
	public override int ID { get {return 95;} }

	public override void Exec(HomeInnerModel model , int[] kind ,HomeFactory.HomeScreenType type ,int StateID ,tk2dButton CallButton ,Handler Finish)
	{
		MonsterStatusInfo targetInfo;
		// A null or empty kind, or a first element of 0, selects the first viewed unit's status;
		// any other value selects the one from GetViewMonsterInfo.
		if(kind == null || kind.Length <=0 || kind[0] == 0)
		{
			targetInfo = AbstractManager<UnitViewManager>.GetInstance().GetViewMonster01Info().MonsterStatus;
		}else{
			targetInfo = AbstractManager<UnitViewManager>.GetInstance().GetViewMonsterInfo();
		}
		// The favorite flag flips at once, so it has already changed when the refresh below
		// starts.
		targetInfo.SetIsFavorite(!targetInfo.IsFavorite);
		CoroutineObject.StartCoroutine(ExecCoroutine(Finish));
	}

	private IEnumerator ExecCoroutine(Handler Finish)
	{
		bool loop = true;
		AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain(false,false,new Handler(()=>{
				loop = false;
			}) ,true);

		while(loop)
		{
			yield return 0;
		}

		Finish.Invoke();
	}
}

public class HomeCommand97 : HomeCommandBase
{
	public override int ID { get {return 96;} }

	public override void Exec(HomeInnerModel model , int[] kind ,HomeFactory.HomeScreenType type ,int StateID ,tk2dButton CallButton ,Handler Finish)
	{
		// This coroutine runs on the passed model rather than on CoroutineObject, so
		// SetCoroutineObject is not needed for this command.
		model.StartCoroutine(ExecCoroutine(Finish));
	}

	private IEnumerator ExecCoroutine(Handler Finish)
	{
		bool loop = true;
		int answer = 0;
		// The callback stores the chosen answer and closes the window. Only an answer of 1 raises
		// BackToTitleEvent, and Finish runs whatever the answer.
		AbstractManager<SystemMessageManager>.GetInstance().ShowSystemMessage("title_return",0,new HandlerINT((int x)=>{
				answer = x;
				loop = false;
				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
			}), new object[0]);

		while(loop)
		{
			yield return 0;
		}

		if(answer == 1)
		{
			commandEvent.BackToTitleEvent.Invoke();
		}
		Finish();
	}
}

public class HomeCommand98 : HomeCommandBase
{
	public override int ID { get {return 97;} }

	public override void Exec(HomeInnerModel model , int[] kind ,HomeFactory.HomeScreenType type ,int StateID ,tk2dButton CallButton ,Handler Finish)
	{
		// kind must hold at least two elements: kind[0] is the term and kind[1] the ranking type.
		int term = kind[0];
		int type2 = kind[1];
		//過去と切り替えたときに、過去のIsMyを維持したいから事前にセットしておく。
		AbstractManager<RankingManager>.GetInstance().IsHistory = true;
		AbstractManager<RankingManager>.GetInstance().SetVisibleBG(false);
		model.StartCoroutine(GetPastRankingCoroutine(term,type2,Finish));
	}

	private IEnumerator GetPastRankingCoroutine(int term , int type ,Handler Finish)
	{
		bool loop = true;
		AbstractManager<RankingManager>.GetInstance().GetRankingList(type,
		                                                             1,
		                                                             term,false,new Handler(()=>{loop = false;}));
		while (loop) { yield return 0; }
		
		// Finish is passed on to the transition event rather than called here, so whoever handles
		// that event reports completion. The event must have been assigned through AddEvent, or
		// invoking it throws a NullReferenceException.
		commandEvent.HomeInnerTransEvent(null , HomeFactory.HomeScreenType.ExtraView , 30 ,-1 ,null ,true,Finish);
	}
}

public class HomeCommand99 : HomeCommandBase
{
	public override int ID { get {return 98;} }

	public override void Exec(HomeInnerModel model , int[] kind ,HomeFactory.HomeScreenType type ,int StateID ,tk2dButton CallButton ,Handler Finish)
	{
		// The flag change happens synchronously, before the refresh coroutine starts.
		AbstractManager<RodBoxManager>.GetInstance().ChageChageInfoFlg();
		
		CoroutineObject.StartCoroutine(ExecCoroutine(Finish));
	}
	
	private IEnumerator ExecCoroutine(Handler Finish)
	{
		bool loop = true;
		AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain(false,false,new Handler(()=>{
			loop = false;
		}) ,true);
		
		while(loop)
		{
			yield return 0;
		}
		
		Finish.Invoke();
	}
}

/// <summary>
/// Base for all commands, with ID 0 and an empty Exec that never calls Finish, so a subclass that
/// keeps this Exec never signals completion.
/// </summary>
public class HomeCommandBase
{
	protected HomeCommandEvent commandEvent;
	/// <summary>
	/// Set by SetCoroutineObject; commands that start coroutines on it need it assigned before
	/// Exec.
	/// </summary>
	protected MonoBehaviour CoroutineObject;

	public virtual int ID { get{ return 0;}}

	public virtual void AddEvent(HomeCommandEvent Event)
	{
		commandEvent = Event;
	}

	public virtual void Exec(HomeInnerModel model , int[] kind ,HomeFactory.HomeScreenType type ,int StateID ,tk2dButton CallButton , Handler Finish)
	{

	}

	public virtual void SetCoroutineObject(MonoBehaviour CObject)
	{
		CoroutineObject = CObject;
	}
}

/// <summary>
/// Holds the delegates that commands invoke to reach screen-level behaviour, such as
/// BackToTitleEvent and HomeInnerTransEvent.
/// </summary>
public class HomeCommandEvent
{
	public HandlerINT SelectUnitMonsterNumberChenge;
	public HandlerINT SelectBoxIDSetUnitMonsterNumber;
	public HandlerINT CommonSelectUnitMonsterNumberChenge;
	public HandlerINT SelectUnitNumberChenge;
	public HandlerHomeInnnerTransCommand HomeInnerTransEvent;
	public HandlerHomeInnnerTransCommand HomeInnerTransButtonDownEvent;
	public HandlerHandler YorihimeTouchEvent;
	public Handler DungeonStartEvent;
	public HandlerHomeBaseTrans HomeBaseTransEvent;
	public HandlerGlowEffectUpdate GlowEffectUpdateEvent;
	public HandlerGlowEffectON GlowEffectOnEvent;
	public Handler GlowEffectEndEvent;
	public HandlerInnerTransitionButton InnerTransitionButtonEvent;
	public HandlerInnerTransitionButton InnerVariableTransitionButtonEvent;
	public Handler InnerTransitionButtonInitEvent;
	public Handler InnerVariableTransitionButtonInitEvent;
	public HandlerINT OrganizationNumEvent;
	public HandlerINT OrganizationIDEvent;
	public HandlerINT SetHelperMonsterIDEvent;
	public HandlerINT SetHelperMonsterUnitNumEvent;
	public HandlerINT OrganizationShineOnEvent;
	public Handler OrganizationShineOffEvent;
	public HandlerINT GlowUpPlusSetEvent;
	public Handler GlowUpStartEvent;
	public HandlerResultNextEXPEffect ResultNextExpEffectEvent;
	public HandlerINTINT ResultFriendApplicationActive;
	public Handler RemoveOrganizationEvent;
	public Handler TransitionLoginBonusScreen;
	public Handler MainSubChangeEvent;
	public HandlerResultAnimation Clear02PlayAnimeEvent;
	public HandlerBoolean Clear02SkipAnimeEvent;
	public HandlerResultGatyaView GatyaResultEvent;
	public Handler GatyaResultSkipEvent;
	public HandlerBoolean GatyaResultButtonShow;
	public HandlerHandler GatyaResultShowEvent;
	public Handler FriendSearchIDUpdate;
	public HandlerResultAnimation Clear01PlayAnimeEvent;
	public Handler ScrollReset;
	public Handler BackToTitleEvent;
}

/// <summary>
/// A smaller set of the same kinds of delegates, with GatyaResultViewEvent where HomeCommandEvent
/// has GatyaResultEvent.
/// </summary>
public class HomeViewCommandEvent
{
	public HandlerINT OrganizationShineOnEvent;
	public Handler OrganizationShineOffEvent;
	public HandlerGlowEffectUpdate GlowEffectUpdateEvent;
	public HandlerGlowEffectON GlowEffectOnEvent;
	public Handler GlowEffectEndEvent;
	public HandlerResultNextEXPEffect ResultNextExpEffectEvent;
	public HandlerINTINT ResultFriendApplicationActive;
	public HandlerResultAnimation Clear01PlayAnimeEvent;
	public HandlerResultAnimation Clear02PlayAnimeEvent;
	public HandlerBoolean Clear02SkipAnimeEvent;
	public HandlerResultGatyaView GatyaResultViewEvent;
	public Handler GatyaResultSkipEvent;
	public HandlerBoolean GatyaResultButtonShow;
	public HandlerHandler GatyaResultShowEvent;
	public Handler FriendSearchIDUpdate;
}
