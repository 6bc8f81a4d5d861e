/*
 * Enemy skill that runs two other enemy skills, args[0] then args[1], through
 * EnemyActiveSkillManager. It counts as enabled when either of them is, and its coroutine starts
 * the second only after the first has finished.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

//2スキル連続発動
public class EnemyActiveSkill_044 : EnemyActiveSkillBase {
    public EnemyActiveSkill_044(EnemyActiveSkillEventClass events) : base(events) {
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
		bool flag = false;

		//2スキル中、1つでも発動できれば実行する
		int skillId1 = args[0];
		// OR-ing the two checks enables the combo if at least one sub-skill can fire; the
		// coroutine still runs both ids in turn.
		flag |= EnemyActiveSkillManager.GetInstance().CheckSkillEnable( enemyId, skillId1 );

		int skillId2 = args[1];
		flag |= EnemyActiveSkillManager.GetInstance().CheckSkillEnable( enemyId, skillId2 );

		return flag;
	}
	
    //--------------------------------------
    public override bool SimulateSkill(int enemyId,int[] args, Handler Finish) {
		bool flag = true;

		return flag;
	}

    //--------------------------------------
    public override bool ExecSkill(int enemyId,EnemyActiveSkillData esd, Handler Finish) {
		bool flag = true;

		SkillExecutorManager.GetInstance().StartCoroutine( ExecSkillCoroutine( enemyId, esd, Finish ) );

		return flag;
	}

	//--------------------------------------
	IEnumerator ExecSkillCoroutine(int enemyId, EnemyActiveSkillData esd_org, Handler Finish)
	{
		yield return 0;

		//スキルを発動
		int skillId;

		skillId = esd_org.args[0];
		{
			bool bWait = true;
			// The manager's return value becomes the wait flag: false skips the wait, while true
			// keeps the loop polling each frame until the callback clears it.
			bWait = EnemyActiveSkillManager.GetInstance().ExecSkill(enemyId,skillId,()=>{
				bWait = false;
            });
			while ( bWait ){
				yield return 0;
			}
		}
		
		skillId = esd_org.args[1];
		{
			bool bWait = true;
			bWait = EnemyActiveSkillManager.GetInstance().ExecSkill(enemyId,skillId,()=>{
				bWait = false;
            });
			while ( bWait ){
				yield return 0;
			}
		}

		// Finish runs only after both sub-skills are done.
		Finish();
	}
}
