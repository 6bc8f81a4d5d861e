/*
 * Evolves the unit shown in UnitViewManager through the UnitEvolve API. A unit in the main team
 * must first pass a cost check against every main team it belongs to, and the player must be able
 * to pay EvolutionMoney. The request is retried as the error dialog decides. On success the
 * returned units and status are stored, the screen fades out, the popup closes and the Team screen
 * opens in state 3. Finish is called at the end on every path except BackToTitle, which ends the
 * coroutine without it.
 */
using System.Collections;
using UnityEngine;

public class HomeCommand37 : HomeCommandBase
{
	public override int ID
	{
		get
		{
			return 36;
		}
	}

	public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		CoroutineObject.StartCoroutine(this.EvolutionConnect(Finish));
	}

	private IEnumerator EvolutionConnect(Handler Finish)
	{
		bool loop = true;
		UnitEvolvePost post = new UnitEvolvePost();
		BoxMonsterStatusInfo MonsterStatus = AbstractManager<UnitViewManager>.GetInstance().GetViewMonster01Info();
		if (MonsterStatus.MonsterStatus.CheckEvolution())
		{
			bool CostOver = false;
			bool EvolNon = false;
			if (MonsterStatus.TeamIn_Main)
			{
				int maxCost = AbstractManager<PlayerInfoManager>.GetInstance().MyMaxCost;
				// locost becomes the smallest room any listed team would have once this unit is
				// removed: maxCost minus the team's total cost plus this unit's cost. For example,
				// with maxCost 50, team costs 40 and 45 and unit cost 10, the candidates are 20
				// and 15, so locost is 15, and an evolved cost of 16 sets CostOver.
				int locost = maxCost;
				int i = 0;
				while (i < MonsterStatus.TeamNubers_Main.Length)
				{
					UnitInfo unitInfo = AbstractManager<PlayerInfoManager>.GetInstance().GetUnitInfo(MonsterStatus.TeamNubers_Main[i]);
					if (maxCost - unitInfo.GetAllCost() + MonsterStatus.MonsterStatus.baseStatus.Cost < locost)
					{
						locost = maxCost - unitInfo.GetAllCost();
						locost += MonsterStatus.MonsterStatus.baseStatus.Cost;
					}
					i++;
				}
				MonsterStatusInfo EvolutionInfo = null;
				int monsterID = MonsterStatus.MonsterStatus.baseStatus.EvolutionUnitMasterID;
				if (monsterID != 0)
				{
					EvolutionInfo = new MonsterStatusInfo(1, MonsterStatus.MonsterStatus.HPPlus, MonsterStatus.MonsterStatus.ATKPlus, MonsterStatus.MonsterStatus.RECPlus, MonsterStatus.MonsterStatus.ActiveSkillLevel, monsterID, null);
				}
				if (EvolutionInfo != null)
				{
					if (locost < EvolutionInfo.baseStatus.Cost)
					{
						CostOver = true;
					}
				}
				else
				{
					// An EvolutionUnitMasterID of 0 means no evolved form, so the command just
					// finishes. This check only runs for units in the main team.
					EvolNon = true;
				}
			}
			if (!EvolNon)
			{
				int usemoney = MonsterStatus.MonsterStatus.baseStatus.EvolutionMoney;
				if (CostOver)
				{
					loop = true;
					AbstractManager<DialogMessageManager>.GetInstance().Message_CostOver(delegate
					{
						loop = false;
					});
					while (loop)
					{
						yield return 0;
					}
				}
				else if (AbstractManager<ConditionsManager>.GetInstance().CanPaymentMoney(usemoney))
				{
					int BoxID = MonsterStatus.BoxID;
					// The request takes BoxID plus one, so BoxID 0 is sent as 1.
					post.SetUserUnitsNumber(BoxID + 1);
					UnitEvolveReceived Recive = null;
					int error = 0;
					// Each pass clears error and Recive and waits for the API. On failure
					// ErrorCheck decides: BackToTitle ends the coroutine, None leaves the loop
					// with nothing applied, and any other value retries.
					for (;;)
					{
						error = 0;
						Recive = null;
						AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
						loop = true;
						AbstractManager<APIManager>.GetInstance().UnitEvolve(delegate(UnitEvolveReceived recive)
						{
							Recive = recive;
							loop = false;
						}, delegate(int a)
						{
							error = a;
							loop = false;
						}, post);
						while (loop)
						{
							yield return 0;
						}
						if (error != 0 || Recive == null)
						{
							AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
							bool e_loop = true;
							ErrorExecute retry = ErrorExecute.None;
							AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck(error, delegate(ErrorExecute x)
							{
								retry = x;
								e_loop = false;
							});
							while (e_loop)
							{
								yield return 0;
							}
							if (retry == ErrorExecute.BackToTitle)
							{
								yield break;
							}
							if (retry == ErrorExecute.None)
							{
								break;
							}
							AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
						}
						else
						{
							break;
						}
					}
					// Player data and screens change only when the request succeeded with a
					// response.
					if (error == 0 && Recive != null)
					{
						AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
						if (Recive != null)
						{
							AbstractManager<PlayerInfoManager>.GetInstance().ResultBoxMonsterSet(Recive.UserUnits);
							AbstractManager<PlayerInfoManager>.GetInstance().InitializeUserData(Recive.UserStatus);
						}
						bool FadeLoop = true;
						AbstractManager<FadeManager>.GetInstance().StartFadeOut(Color.black, FadeManager.FadeSpeed.Fast, delegate
						{
							FadeLoop = false;
						});
						while (FadeLoop)
						{
							yield return 0;
						}
						loop = true;
						AbstractManager<HomeInnerScreenManager>.GetInstance().PopUpWindowClose(delegate
						{
							loop = false;
						});
						while (loop)
						{
							yield return 0;
						}
						loop = true;
						this.commandEvent.HomeInnerTransEvent(null, HomeFactory.HomeScreenType.Team, 3, -1, null, true, delegate
						{
							loop = false;
						});
						while (loop)
						{
							yield return 0;
						}
					}
				}
			}
		}
		// Also reached when the unit cannot evolve, the cost is over, the money is short or the
		// retry was abandoned.
		Finish();
		yield break;
	}
}
