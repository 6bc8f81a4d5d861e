/*
 * Enemy attack whose damage scales with the drops it pulls from the board. Both the enable check
 * and the shared attack helper ask SkillExecutorManager for the picked-up drops of type args[0]
 * minus one. An empty result disables the skill, or makes the helper return false without
 * attacking.
 */
using System.Collections.Generic;

//- ドロップ吸い取り
public class EnemyActiveSkill_037 : EnemyActiveSkillBase {
	public EnemyActiveSkill_037(EnemyActiveSkillEventClass events) : base(events) {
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

		return flag;
	}
	
	//--------------------------------------
	public override bool SimulateSkill(int enemyId,int[] args, Handler Finish) {

		return AttackToPlayer(enemyId,args,null,Finish,true);
	}

	//--------------------------------------
	public override bool ExecSkill(int enemyId,EnemyActiveSkillData esd, Handler Finish) {

		return AttackToPlayer(enemyId,esd.args,esd.effName,Finish,false);
	}

	//--------------------------------------
	bool AttackToPlayer(int enemyId,int[] args,string effName,Handler Finish,bool bSimulation=false)
	{
		bool flag=true;

		int stoneType	= args[0]-1;	//ドロップ吸い取り
		List<int> pickedUpStones = SkillExecutorManager.GetInstance().ChangeDrop_PickupFromDrops( stoneType, true );

		if( pickedUpStones.Count == 0 ){
			flag = false;
		}
		else{
			//ダメージ
			int value;

			//属性
			int attr;

			//吸い取った分、敵の攻撃力倍増
			int pickedSkillFlame = (int)( args[1] * (float)pickedUpStones.Count );

			// Damage per drop times drop count, truncated to int: args[1] 300 with 4 drops gives
			// 1200.
			value = pickedSkillFlame;

			// The element is the caster's own attribute, not a value taken from args.
			var ES = WavEnemyManager.GetInstance().GetEnemyStatus(enemyId);

			//属性：★固定
			attr = ES.attr;

			//対象：主人公たち★
			flag = SkillExecutorManager.GetInstance().EnemyUnitAttacksPlayer_CalcSkill( enemyId, value, attr, 1, effName, Finish, bSimulation );
		}

		return flag;
	}
}
