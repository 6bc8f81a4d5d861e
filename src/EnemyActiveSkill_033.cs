//- ドロップ一新
public class EnemyActiveSkill_033 : EnemyActiveSkillBase {
	public EnemyActiveSkill_033(EnemyActiveSkillEventClass events) : base(events) {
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
		// There is no precondition; the drop change itself runs inside SkillExecutorManager.
		bool flag = true;
		
		return flag;
	}

	//--------------------------------------
	public override bool SimulateSkill(int enemyId,int[] args, Handler Finish) {
		bool flag = true;

		// Simulation passes no effect name and true as the last argument, where ExecSkill passes
		// the data's effect name and false; the result of this call becomes the return value.
		flag = SkillExecutorManager.GetInstance().ChangeDropRandom_ExecSkill(null, Finish, true);

		return flag;
	}

	//--------------------------------------
	public override bool ExecSkill(int enemyId,EnemyActiveSkillData esd, Handler Finish) {
		bool flag = true;

		flag = SkillExecutorManager.GetInstance().ChangeDropRandom_ExecSkill( esd.effName, Finish, false );

		return flag;
	}
}
