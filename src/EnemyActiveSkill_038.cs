/*
 * Enemy heal whose rate scales with the drops it pulls from the board. The enable check and the
 * shared RecoverHp helper both request drops of type args[0] minus one from SkillExecutorManager.
 * If none are found, the skill is disabled or the helper returns false. Otherwise the caster
 * recovers by a rate built from args[1].
 */
using System.Collections.Generic;
using UnityEngine;

//ドロップ吸い取り(割合回復)
public class EnemyActiveSkill_038 : EnemyActiveSkillBase {
	public EnemyActiveSkill_038(EnemyActiveSkillEventClass events) : base(events) {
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

		int stoneType	= args[0]-1;	//ドロップ吸い取り
		List<int> pickedUpStones = SkillExecutorManager.GetInstance().ChangeDrop_PickupFromDrops( stoneType, true );

		if( pickedUpStones.Count == 0 ){
			flag = false;
		}

		if(flag){
		}

		return flag;
	}
	
    //--------------------------------------
    public override bool SimulateSkill(int enemyId,int[] args, Handler Finish) {
		return RecoverHp(enemyId,args,null,Finish,true);
	}

    //--------------------------------------
    public override bool ExecSkill(int enemyId,EnemyActiveSkillData esd, Handler Finish) {
		return RecoverHp(enemyId,esd.args,esd.effName,Finish,false);
	}

	//--------------------------------------
	bool RecoverHp(int enemyId,int[] args,string effName,Handler Finish,bool bSimulation=false)
	{
		bool flag=true;

		int stoneType	= args[0]-1;	//ドロップ吸い取り
		List<int> pickedUpStones = SkillExecutorManager.GetInstance().ChangeDrop_PickupFromDrops( stoneType, true );

		if( pickedUpStones.Count == 0 ){
			flag = false;
		}
		else{
			int nPickedUpCount = (pickedUpStones.Count);
			// args[1] is divided by 100 and multiplied by the drop count: args[1] 10 with 3 drops
			// gives 0.3.
			float calcHealRate = (args[1]/100f) * nPickedUpCount;
			// The rate handed to the recovery call is never above 100.
			if( calcHealRate > 100f ){
				calcHealRate = 100f;
			}

			//割合回復
			flag = SkillExecutorManager.GetInstance().EnemyUnitRecovers_CalcSkill( enemyId, calcHealRate, effName, Finish, bSimulation );
		}

		return flag;
	}
}
