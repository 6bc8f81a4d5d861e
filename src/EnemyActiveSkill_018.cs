/*
 * Picks one random candidate from ChangeDrop_PickupExceptDrops, takes the attribute of that drop's
 * color, and changes the type of every drop of that attribute through ChangeDropType_ExecSkill.
 * args[0] is the 1-based target attribute and args[1] is the extra value. CheckSkillEnable reads
 * only args[0] and the candidate count. SimulateSkill and ExecSkill share ExecSkill_common and
 * differ in the simulation flag and the effect name.
 */
using System.Collections.Generic;

public class EnemyActiveSkill_018 : EnemyActiveSkillBase
{
	public EnemyActiveSkill_018( EnemyActiveSkillEventClass events ) : base( events )
	{
	}

	public override int ID
	{
		get
		{
			return( 0 );
		}
	}

	public override bool CheckSkillEnable( int enemyId, int[] args )
	{
		bool ret = true;
		int w_attr = args[0]-1;
		List<int> w_dropsList = SkillExecutorManager.GetInstance().ChangeDrop_PickupExceptDrops( w_attr, true );
		if( w_dropsList.Count > 0 ){
			// それっぽいマスが有った
			ret = true;
		} else {
			ret = false;
		}
		return( ret );
	}

	public override bool SimulateSkill( int enemyId, int[] args, Handler Finish )
	{
		bool ret = true;
		int w_attr = args[0]-1;
		int w_dis = args[1];
		List<int> w_dropsList = SkillExecutorManager.GetInstance().ChangeDrop_PickupExceptDrops( w_attr, true );
		if( w_dropsList.Count > 0 ){
			// それっぽいマスが有った
			ret = ExecSkill_common( w_dropsList, w_attr, w_dis, null, Finish, true );
		} else {
			ret = false;
		}
		return( ret );
	}

	public override bool ExecSkill( int enemyId, EnemyActiveSkillData esd, Handler Finish )
	{
		bool ret = true;
		int w_attr = esd.args[0]-1;
		int w_dis = esd.args[1];
		List<int> w_dropsList = SkillExecutorManager.GetInstance().ChangeDrop_PickupExceptDrops( w_attr, false );
		if( w_dropsList.Count > 0 ){
			// それっぽいマスが有った
			ret = ExecSkill_common( w_dropsList, w_attr, w_dis, esd.effName, Finish, false );
		} else {
			ret = false;
		}
		return( ret );
	}

	/// <summary>
	/// exceptDropsList must hold at least one entry, since index 0 of the random pick is read; both
	/// callers test Count before calling. The disturb value reaches ChangeDropType_ExecSkill
	/// unchanged.
	/// </summary>
	private bool ExecSkill_common( List<int> exceptDropsList, int toAttr, int disturb, string effName, Handler Finish, bool bSimulation )
	{
		bool ret = true;
		// まずはこの中からランダムで1マス選択
		List<int> w_dropsList = SkillExecutorManager.GetInstance().RandomSelect1( exceptDropsList );
		int w_drop = w_dropsList[0];
		StageDropsObject w_curDrop = StageDropManager.GetInstance().GetDropStatus( w_drop );
		// The color found here decides which drops the second pick gathers, so the changed set
		// depends on which candidate was drawn.
		int w_color = StagePlayerManager.GetInstance().ConvertDropColorToAttribute( w_curDrop.thisColor, 6 );
		// 上のマスのチェンジ色属性を選択
		// 再度マス選択
		w_dropsList = SkillExecutorManager.GetInstance().ChangeDrop_PickupFromDrops( w_color, bSimulation );
		// その色属性のマスを特定の属性に変化
		ret = SkillExecutorManager.GetInstance().ChangeDropType_ExecSkill( w_dropsList, toAttr, disturb, effName, Finish, bSimulation );
		return( ret );
	}
}
