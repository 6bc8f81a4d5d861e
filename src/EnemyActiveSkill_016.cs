/*
 * Picks one random drop from the list ChangeDrop_PickupExceptDrops returns for the target
 * attribute, reads that drop's color as an attribute, and converts every drop of that attribute
 * into the target. CheckSkillEnable only requires the candidate list to be non-empty.
 * SimulateSkill and ExecSkill repeat the pick and hand it to ExecSkill_common, passing true or
 * false as the simulation flag and, only on the real run, the effect name.
 */
using System.Collections.Generic;

public class EnemyActiveSkill_016 : EnemyActiveSkillBase
{
	public EnemyActiveSkill_016( EnemyActiveSkillEventClass events ) : base( events )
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
		List<int> w_dropsList = SkillExecutorManager.GetInstance().ChangeDrop_PickupExceptDrops( w_attr, true );
		if( w_dropsList.Count > 0 ){
			// それっぽいマスが有った
			ret = ExecSkill_common( w_dropsList, w_attr, null, Finish, true );
		} else {
			ret = false;
		}
		return( ret );
	}

	public override bool ExecSkill( int enemyId, EnemyActiveSkillData esd, Handler Finish )
	{
		bool ret = true;
		int w_attr = esd.args[0]-1;
		List<int> w_dropsList = SkillExecutorManager.GetInstance().ChangeDrop_PickupExceptDrops( w_attr, false );
		if( w_dropsList.Count > 0 ){
			// それっぽいマスが有った
			ret = ExecSkill_common( w_dropsList, w_attr, esd.effName, Finish, false );
		} else {
			ret = false;
		}
		return( ret );
	}

	/// <summary>
	/// Requires a non-empty exceptDropsList because it reads index 0 of the random pick; both
	/// callers check Count first. The bSimulation flag reaches both the second pick and the change
	/// itself, so a simulated run stays simulated throughout.
	/// </summary>
	private bool ExecSkill_common( List<int> exceptDropsList, int toAttr, string effName, Handler Finish, bool bSimulation )
	{
		bool ret = true;
		// まずはこの中からランダムで1マス選択
		List<int> w_dropsList = SkillExecutorManager.GetInstance().RandomSelect1( exceptDropsList );
		int w_drop = w_dropsList[0];
		StageDropsObject w_curDrop = StageDropManager.GetInstance().GetDropStatus( w_drop );
		int w_color = StagePlayerManager.GetInstance().ConvertDropColorToAttribute( w_curDrop.thisColor, 6 );
		// 上のマスのチェンジ色属性を選択
		// 再度マス選択
		w_dropsList = SkillExecutorManager.GetInstance().ChangeDrop_PickupFromDrops( w_color, bSimulation );
		// その色属性のマスを特定の属性に変化
		ret = SkillExecutorManager.GetInstance().ChangeDropAttr_ExecSkill( w_dropsList, toAttr, effName, Finish, bSimulation );
		return( ret );
	}
}
