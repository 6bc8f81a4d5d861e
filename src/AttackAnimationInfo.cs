/*
 * Plain data holders built by other stage code. Each constructor only copies its arguments and
 * sets defaults, and nothing here reads game state or calls other code.
 */
using UnityEngine;

public class AttackAnimationInfo{

	public int ID;
	public int MoveCount;
	public int StoneID;
	public bool Loop;

	public AttackAnimationInfo(int ID,int StoneID){

		this.ID = ID;
		// MoveCount begins equal to ID rather than taking its own argument, so a caller that needs
		// a different count must set it after construction.
		MoveCount = ID;
		this.StoneID = StoneID;
		Loop = false;

	}
}

public class EnemyFishingInfo{

	public int ID;
	public int StoneID;
	public bool Loop;

	public EnemyFishingInfo(int ID,int StoneID){

		this.ID = ID;
		this.StoneID = StoneID;
		Loop = false;

	}
}

public class EnemyAttackAnimationInfo{

	public StageEnemyStatus status;

	public int Count;
	public int MoveID;

	public EnemyAttackAnimationInfo(int count,int MoveID,StageEnemyStatus s){

		status = s;
		Count = count;
		this.MoveID = MoveID;

	}

}

public class EnemyDamegeInfo{

	public int TouchNum;
	public int LastLine;
	public int LastLane;
	public bool LastSet;
	public bool DamegeEnd;
	public int EnemyID;
	public int ComboCount;
	public bool EffectEnd;

	public EnemyDamegeInfo(int TouchNum,int EnemyID,int Line,int Lane,bool last){

		this.TouchNum = TouchNum;
		LastLine = Line;
		LastLane = Lane;
		LastSet = last;
		this.EnemyID = EnemyID;
		DamegeEnd = false;
		ComboCount = 1;

		EffectEnd = false;

	}


}
