/*
 * Holds the fever skill in use during a battle and looks fever skills up in master data. The
 * current skill is set by RegistFeverSkill and read by GetCurrentFeverSkillInfo. It is cleared to
 * null on Awake, by ShutdownForStageEnd and by OnDaseroy. FindSkillData scans RodFeverSkillMasters
 * by ID and wraps the match in a PlayerFeverSkillParam.
 */
using UnityEngine;

public class PlayerFeverSkillManager : AbstractManager<PlayerFeverSkillManager> 
{

#region Variable
	PlayerFeverSkillParam m_CurrentFeverSkill {get;set;}					// バトル中所持フィーバースキル情報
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
		m_CurrentFeverSkill = null;
	}

	void OnDaseroy() {
		m_CurrentFeverSkill = null;
	}
	/// <summary>
	/// フィーバースキル情報を登録する
	/// </summary>
	public void RegistFeverSkill( PlayerFeverSkillParam fsd ) {
		// The reference is kept as given, so later changes to that object show through
		// GetCurrentFeverSkillInfo.
		m_CurrentFeverSkill = fsd;
	}

	//*************************************************************
	//終了処理
	//*************************************************************
	// ステージ終了時にリリースを呼ぶ
	public void ShutdownForStageEnd(){
		m_CurrentFeverSkill = null;
	}
	
	//*************************************************************
	//データ操作
	//*************************************************************
	//パラメータ取得（バトル中所持フィーバースキル情報）
	public PlayerFeverSkillParam GetCurrentFeverSkillInfo() {
		PlayerFeverSkillParam result = null;
		result = m_CurrentFeverSkill;

		return result;
	}

	//*************************************************************
	//パラメータ（使用中のスキル）
	//*************************************************************
	public PlayerFeverSkillParam FindSkillData( int skillId ) {
		PlayerFeverSkillParam result = null;
		//マスターデータからスキルを検索する
		
		RodFeverSkillMasters[] psdt = AbstractManager<MasterDataManager>.GetInstance().GetRodFeverSkillMasters();
		
		// There is no break, so the last record with a duplicate ID wins; the array is not
		// null-checked, so master data must be loaded first.
		for( int i = 0 ; i < psdt.Length ; i ++ ) {
			if( skillId == psdt[i].Id ) {
				RodFeverSkillMasters fsd = psdt[i];
				result = new PlayerFeverSkillParam( fsd );
			}
		}

		if ( result == null ) {
			string name = "（" + skillId.ToString("000") + " スキルＩＤエラー）";
			string desc = "（" + skillId.ToString("000") + " マスターに存在しないスキルＩＤ）";
			// The placeholder has ID 999, kind 0, an empty args array, and null f_args and
			// effName.
			result = new PlayerFeverSkillParam( 999 , name , desc , 0 );
		}

		return result;
	}


#endregion
}
