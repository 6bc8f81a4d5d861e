/*
 * Records one touched cell, either an enemy collider or a stone, with its colour, stone type,
 * size, boss flag, grid line and lane, and position. The enemy and stone constructors also spawn a
 * touch effect at that cell; the copy and default constructors do not.
 */
using UnityEngine;

public class TouchColliderInfo{

	public int TouchType;
	public int TouchID;

	public DropFactory.DropColor Color;
	public DropFactory.StoneType crntType;

	public Vector2 Position;
	public MonsterSizeDefine.MonsterSize size;

	public bool Boss;

	public int Line;
	public int Lane;

	public TouchColliderInfo(){

		TouchType = -1;
		TouchID = -1;

	}


	public TouchColliderInfo(int type,int id,StageEnemyStatus obj){

		TouchType = type;
		TouchID = id;


		Color = DropFactory.DropColor.Enemy;
		crntType = DropFactory.StoneType.Normal;


		// Collider numbers start at 1, so type - 1 indexes the enemy's positions. y is the line
		// and x is the lane.
		Vector2 pos = obj.GetPosition(type-1);

		Position = AbstractManager<DropFactory>.GetInstance().GetPosition((int)pos.y,(int)pos.x);

		size = obj.Info.Size;

		Vector2 posEnemy = obj.GetPosition(type);

		Line = (int)pos.y;
		Lane = (int)pos.x;

		AbstractManager<StageDamegeEffectManager>.GetInstance().CreateTouchEffect (Line, Lane);

		Boss = obj.Info.BossAttribute;
	
	}

	public TouchColliderInfo(int type,int id, StageDropsObject obj){

		TouchType = type;
		TouchID = id;

		Color = obj.thisColor;
		crntType = obj.crntType;

		Position = AbstractManager<DropFactory>.GetInstance().GetPosition(obj.Line,obj.Lane);

		size = MonsterSizeDefine.MonsterSize.Normal;

		Line = obj.Line;
		Lane = obj.Lane;

		AbstractManager<StageDamegeEffectManager>.GetInstance().CreateTouchEffect (Line, Lane);

		Boss = false;

	}

	public TouchColliderInfo(TouchColliderInfo CopyInfo){

		TouchType = CopyInfo.TouchType;
		TouchID = CopyInfo.TouchID;

		Color = CopyInfo.Color;
		crntType = CopyInfo.crntType;

		Position = CopyInfo.Position;

		size = CopyInfo.size;

		Line = CopyInfo.Line;
		Lane = CopyInfo.Lane;

		Boss = CopyInfo.Boss;

	}

	/// <summary>
	/// Moves the record without a touch effect. Position is stored as given and is not recomputed
	/// from Line and Lane.
	/// </summary>
	public void SetPosition(int Line,int Lane,Vector2 Position){

		this.Line = Line;
		this.Lane = Lane;

		this.Position = Position;

	}

}
