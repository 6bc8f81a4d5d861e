/*
 * Bomb skill lookups and a range-map display, run through a single manager instance. FindSkillData
 * scans the soul skill masters for the ID and wraps the match in a PlayerBombSkillParam. It
 * substitutes a named placeholder when the table is missing or the ID is absent.
 * ConfigureBombRangeMap turns that result's kind_id and ring count into a list of cell indexes
 * from the coordinate tables, then recolors the 39 cells under the given root from that list. The
 * manager changes no state between calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerBombSkillManager : AbstractManager<PlayerBombSkillManager> {

#region Variable

	// BombSkillKind04用　X字型の座標テーブル
	private int[] BombSkillKind04Range1 = new int[]{ 13,14, 24,25 };
	/// <summary>
	/// The three arrays are cell indexes on the 39-cell map for successive rings, ring 1 first;
	/// ConfigureBombRangeMap appends them in that order as far as the ring count allows.
	/// </summary>
	private int[] BombSkillKind04Range2 = new int[]{  7, 9, 29,31 };
	private int[] BombSkillKind04Range3 = new int[]{  1, 4, 34,37 };

	// BombSkillKind12用　回復スキルの回復範囲の座標テーブル
	private int[] BombSkillKind12Range1 = new int[]{18};
	/// <summary>
	/// These and the BombSkillKind13 tables hold one cell per ring and have no third ring, so ring
	/// 3 adds nothing for the heal and ally kinds.
	/// </summary>
	private int[] BombSkillKind12Range2 = new int[]{17};

	// BombSkillKind13用　味方識別の座標テーブル
	private int[] BombSkillKind13Range1 = new int[]{20};
	private int[] BombSkillKind13Range2 = new int[]{21};

#endregion

#region Function ( Unity )

	void Awake() {
		Initialize();
	}

	void Start () {
	}
	
	void Update () {
	}

#endregion

#region Function ( Public )

	private void Initialize() {
	}

	//*************************************************************
	//パラメータ（使用中のスキル）
	//*************************************************************
	public PlayerBombSkillParam FindSkillData( int skillId ) {
		PlayerBombSkillParam result = null;
		SoulSkillMasters[] ssmdl = AbstractManager<MasterDataManager>.GetInstance().GetSoulSkillMasters();
		if ( ssmdl != null ) {
			for( int i = 0 ; i < ssmdl.Length ; i ++ ) {
				// The loop does not stop on a match, so with duplicate IDs the last matching
				// record wins.
				if( skillId == ssmdl[i].Id ) {
					SoulSkillMasters ssmd = ssmdl[i];
					result = new PlayerBombSkillParam( ssmd );
				}
			}
		} else {
			string name = "（" + skillId.ToString("000") + " マスターデータが存在しません）";
			string desc = "（" + skillId.ToString("000") + " マスターデータが存在しません）";
			// A missing master table gives ID 997, while an unknown ID gives 999. Both
			// placeholders have kind 0 and an empty args array, which ConfigureBombRangeMap sends
			// to the default branch without reading args.
			result = new PlayerBombSkillParam( 997 , name , desc , 0,0 );
		}

		if ( result == null ) {
			string name = "（" + skillId.ToString("000") + " スキルＩＤエラー）";
			string desc = "（" + skillId.ToString("000") + " マスターに存在しないスキルＩＤ）";
			result = new PlayerBombSkillParam( 999 , name , desc , 0,0 );
		}

		return result;
	}

	//ボムの表示位置を調べ表示
	public void ConfigureBombRangeMap(int bombSkillId,GameObject rangeMapRoot,int rangePlus = 0) {
		PlayerBombSkillParam psd  = AbstractManager<PlayerBombSkillManager>.GetInstance().FindSkillData( bombSkillId );
		GameObject rangeRoot = rangeMapRoot;

		tk2dSprite mapSprite;
		int kind04RangeCount;
		List<int> skill_range = null;

		// Each ring case sets a counter to args[0] plus rangePlus, adds one ring, decrements, and
		// leaves the switch when the counter hits zero. With args[0] = 1 and rangePlus = 1, case 6
		// adds rings 1 and 2, eight cells. A start of zero or below never reaches zero, so every
		// ring is added.
		switch( psd.kind_id ) {

			case 1:			// 味方回復
				skill_range = new List<int>();
				kind04RangeCount = psd.args[0];
				kind04RangeCount += rangePlus;

				//★Range1+１
				foreach( int range in BombSkillKind12Range1 ){
					skill_range.Add(range);
				}

				foreach( int range in BombSkillKind13Range1 ){
					skill_range.Add(range);
				}

				//Range1
				kind04RangeCount--;
				// This break sits in an if, not in a loop, so it leaves the whole switch and skips
				// the later rings.
				if( kind04RangeCount == 0 ) {
					break;
				}

				//★Range2
				foreach( int range in BombSkillKind12Range2 ){
					skill_range.Add(range);
				}

				foreach( int range in BombSkillKind13Range2 ){
					skill_range.Add(range);
				}
				
				//Range2
				kind04RangeCount--;
				if( kind04RangeCount == 0 ) {
					break;
				}


				//Range3
				kind04RangeCount--;
				if( kind04RangeCount == 0 ) {
					break;
				}

				break;		
			
			
			case 2:			// 敵に攻撃
				break;

			case 3:			// 敵にデバフ
				break;

			case 4:			// 味方回復＋敵に攻撃
				break;

			case 5:			// 敵に攻撃＋味方回復
				break;

			case 6:			// 敵にダメージ
				skill_range = new List<int>();
				kind04RangeCount = psd.args[0];
				kind04RangeCount += rangePlus;

				//★Range1+１
				foreach( int range in BombSkillKind04Range1 ){
					skill_range.Add(range);
				}
				
				//Range1
				kind04RangeCount--;
				if( kind04RangeCount == 0 ) {
						break;
				}

				//★Range2
				foreach( int range in BombSkillKind04Range2 ){
					skill_range.Add(range);
				}
				
				//Range2
				kind04RangeCount--;
				if( kind04RangeCount == 0 ) {
					break;
				}

				//★Range3
				foreach( int range in BombSkillKind04Range3 ){
					skill_range.Add(range);
				}

				//Range3
				kind04RangeCount--;
				if( kind04RangeCount == 0 ) {
					break;
				}

				break;
			
			case 7:			// 敵にダメージ＋味方回復
				skill_range = new List<int>();
				kind04RangeCount = psd.args[0];
				kind04RangeCount += rangePlus;
				
				//★Range1+１
				foreach( int range in BombSkillKind04Range1 ){
					skill_range.Add(range);
				}

				foreach( int range in BombSkillKind12Range1 ){
					skill_range.Add(range);
				}

				foreach( int range in BombSkillKind13Range1 ){
					skill_range.Add(range);
				}
				
				//Range1
				kind04RangeCount--;
				if( kind04RangeCount == 0 ) {
					break;
				}

				//★Range2
				foreach( int range in BombSkillKind04Range2 ){
					skill_range.Add(range);
				}
				
				foreach( int range in BombSkillKind12Range2 ){
					skill_range.Add(range);
				}

				foreach( int range in BombSkillKind13Range2 ){
					skill_range.Add(range);
				}
				
				//Range2
				kind04RangeCount--;
				if( kind04RangeCount == 0 ) {
					break;
				}
				
				//★Range3
				foreach( int range in BombSkillKind04Range3 ){
					skill_range.Add(range);
				}
				
				//Range3
				kind04RangeCount--;
				if( kind04RangeCount == 0 ) {
					break;
				}
				
				break;
			// Kinds 8 to 10 set an empty list, so every cell gets the cream color and none turns
			// red. Kinds that set no list (2–5, 11 and unknown kinds) leave it null, and the whole
			// map is dimmed.
			case 8:			// 味方にコロン加算
				skill_range = new List<int>();

				break;
			
			case 9:			// 味方にＡＢＣ加算
				skill_range = new List<int>();
				
				break;

			case 10:		// 対象味方にコンボ＋X
				skill_range = new List<int>();
				
				break;

			case 11:		// 味方が場に出ているとコンボ＋X
				break;

			case 12:		// 味方回復
				skill_range = new List<int>();
				kind04RangeCount = psd.args[0];
				kind04RangeCount += rangePlus;

				//★Range1+１
				foreach( int range in BombSkillKind12Range1 ){
					skill_range.Add(range);
				}
				

				//Range1
				kind04RangeCount--;
				if( kind04RangeCount == 0 ) {
					break;
				}

				//★Range2
				foreach( int range in BombSkillKind12Range2 ){
					skill_range.Add(range);
				}
				
				//Range2
				kind04RangeCount--;
				if( kind04RangeCount == 0 ) {
					break;
				}

				//Range3
				kind04RangeCount--;
				if( kind04RangeCount == 0 ) {
					break;
				}
				
				break;		

			case 13:		// 味方回復
				skill_range = new List<int>();
				kind04RangeCount = psd.args[0];
				kind04RangeCount += rangePlus;

				//★Range1+１
				foreach( int range in BombSkillKind13Range1 ){
					skill_range.Add(range);
				}
				
				
				//Range1
				kind04RangeCount--;
				if( kind04RangeCount == 0 ) {
					break;
				}

				//★Range2
				foreach( int range in BombSkillKind13Range2 ){
					skill_range.Add(range);
				}
				
				//Range2
				kind04RangeCount--;
				if( kind04RangeCount == 0 ) {
					break;
				}
				
				//Range3
				kind04RangeCount--;
				if( kind04RangeCount == 0 ) {
					break;
				}
				
				break;		

			default:
				break;
		}

		// rangeMapRoot must have at least 39 children, each with a first child holding a
		// tk2dSprite, or GetChild throws.
		for( int mapCount = 0 ; mapCount < 39 ; mapCount ++ ) {
			mapSprite = rangeRoot.transform.GetChild( mapCount ).GetChild(0).GetComponent<tk2dSprite>();

			Color mapColor;

			// Cell 19, the middle of indexes 0 to 38, turns red whenever the list has any cell,
			// even if 19 is not in it; listed cells turn pink and the rest cream.
			if( skill_range != null && skill_range.Count > 0 && mapCount == 19 ) {
				mapColor = new Color(1.00f,0.00f,0.00f);
			} else if( skill_range != null && skill_range.Contains( mapCount ) ) {
					mapColor = new Color(1.00f,136.0f/255.0f,136.0f/255.0f);
			} else if( skill_range != null ) {
					mapColor = new Color(1.00f,247.0f/255.0f,212.0f/255.0f);
			} else {
					mapColor = new Color(0.50f,0.48431373f,0.41568628f);
			}

			mapSprite.color = mapColor;
		}
	}
#endregion
}
