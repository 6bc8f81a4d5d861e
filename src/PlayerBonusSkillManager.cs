/*
 * Holds the time-bonus skill in use during a battle and builds it from master data.
 * RegistBonusSkill stores the parameter and GetCurrentBonusSkillInfo returns it, or null before
 * registration or after ShutdownForStageEnd. FindSkillData pairs a group master record with every
 * bonus row naming its GroupId, orders the rows by postponement seconds, and wraps them in a
 * PlayerTimeBonusSkillParam.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerBonusSkillManager : AbstractManager<PlayerBonusSkillManager> {

#region Variable
	PlayerTimeBonusSkillParam m_CurrentBonusSkill {get;set;}					// バトル中所持タイムボーナス情報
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

	/// <summary>
	/// 初期化
	/// </summary>
	private void Initialize() {
		m_CurrentBonusSkill = null;
	}

	/// <summary>
	/// タイムボーナス情報を得る
	/// </summary>
	public void RegistBonusSkill( PlayerTimeBonusSkillParam tbsd ) {
		m_CurrentBonusSkill = tbsd;
	}

	//*************************************************************
	//終了処理
	//*************************************************************
	// ステージ終了時にリリースを呼ぶ
	public void ShutdownForStageEnd(){
		m_CurrentBonusSkill = null;
	}
	
	//*************************************************************
	//データ操作
	//*************************************************************
	//パラメータ取得（バトル中所持ボーナス情報）
	public PlayerTimeBonusSkillParam GetCurrentBonusSkillInfo() {
		PlayerTimeBonusSkillParam result = null;
		result = m_CurrentBonusSkill;

		return result;
	}

	//*************************************************************
	//パラメータ（使用中のタイムボーナス情報）
	//*************************************************************
	public PlayerTimeBonusSkillParam FindSkillData( int skillId ) {
		PlayerTimeBonusSkillParam result = null;
		//マスターデータからスキルを検索する
		
		RodTimeBonusGroupMasters[] tbsdl = AbstractManager<MasterDataManager>.GetInstance().GetRodTimeBonusGroupMasters();
		// Both master arrays are read with no null check, so master data must be loaded before
		// this runs.
		RodTimeBonusMasters[] tbdl = AbstractManager<MasterDataManager>.GetInstance().GetRodTimeBonusMasters();
		
		//スキルマスタに存在するか
		for( int i = 0 ; i < tbsdl.Length ; i ++ ) {
			//指定したスキルＩＤに対応するマスタデータを見つける
			if( skillId == tbsdl[i].Id ) {
				//マスタデータを検索
				RodTimeBonusGroupMasters tbsd = tbsdl[i];
				List<RodTimeBonusMasters> tbd = new List<RodTimeBonusMasters>();

				for( int j = 0 ; j < tbdl.Length ; j ++ ) {
					// Rows are matched by the group's GroupId, not by the skill ID, so skills
					// sharing a group get the same rows.
					if( tbdl[j].RodTimeBonusGroupMasters == tbsd.GroupId ) {
						tbd.Add( tbdl[j] );
					}
				}

				// Ascending order, so 3, 1, 2 seconds become 1, 2, 3; List.Sort is not stable, so
				// rows with equal seconds may come out in any order.
				tbd.Sort((m1,m2)=>{return m1.PostponementSecond - m2.PostponementSecond;});
				result = new PlayerTimeBonusSkillParam( tbsd , tbd );
			}
		}
		
		//IDが正常な値にならなかった場合
		if ( result == null ) {
			string name = "（" + skillId.ToString("000") + " スキルＩＤエラー）";
			string desc = "（" + skillId.ToString("000") + " マスターに存在しないスキルＩＤ）";
			// A missing ID yields ID 999 with group 0, and time_table stays null.
			result = new PlayerTimeBonusSkillParam( 999 , name , desc , 0 );
		}

		return result;
	}
	
#endregion
}
