/*
 * Enemy skill that puts a health status on the player units. It picks a random duration from
 * args[0] to args[1], maps args[2] from a stone type to a status kind, and hands both, with the
 * unit list, to SkillExecutorManager. Simulation and execution share one helper. Both the enable
 * check and the helper stop when the unit list is empty.
 */
using UnityEngine;

//- 敵攻撃時、状態異常(主人公たち全体)
public class EnemyActiveSkill_031 : EnemyActiveSkillBase {
    public EnemyActiveSkill_031(EnemyActiveSkillEventClass events) : base(events) {
    }

    //--------------------------------------
    public override int ID {
        get {
            return 0;
        }
    }

	//--------------------------------------
	public override bool CheckSkillEnable(int enemyId,int[] args)
	{
		bool flag = true;

		//生きている主人公がいなければ発動停止
		var playerList = StagePlayerMonsterManager.GetInstance().GetPlayerUnitList(false);
		// An empty unit list disables the skill, so no status call is ever made.
		if (playerList.Count == 0){
			flag = false;
		}
		else{
		}

		return flag;
	}

    //--------------------------------------
    public override bool SimulateSkill(int enemyId, int[] args, Handler Finish) {
		return SetHealthStatusToPlayer(enemyId,args,null,Finish,true);
	}

    //--------------------------------------
    public override bool ExecSkill(int enemyId, EnemyActiveSkillData esd, Handler Finish) {
		return SetHealthStatusToPlayer(enemyId,esd.args,esd.effName,Finish,false);
	}

	//--------------------------------------
	private bool SetHealthStatusToPlayer(int enemyId,int[] args,string effName,Handler Finish,bool bSimulation=false)
	{
		bool flag=true;

		//生きている主人公がいなければ発動停止
		var playerList = StagePlayerMonsterManager.GetInstance().GetPlayerUnitList(false);
		if (playerList.Count == 0){
			flag = false;
		}
		else{
			//ランダムの状態をとる
			int skillFlame = Random.Range(args[0], args[1]+1);
			StagePlayerMonsterManager.HealthStatusKind hsKind;

			hsKind = StagePlayerMonsterManager.GetInstance().ConvertStoneTypeToPlayerHealthStatus((DropFactory.StoneType)args[2]);

			flag = SkillExecutorManager.GetInstance().EnemyUnitSetsHealthStatusToPlayerUnits_CalcSkill(enemyId, playerList, hsKind, skillFlame, 1f, 0, effName, Finish, bSimulation);
		}

		return flag;
	}
}
