using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base for passive skills. Subclasses give the ID and override whichever hooks apply; the defaults
/// do nothing and report no effect.
/// </summary>
public abstract class PlayerPassiveSkillBase {

	#region Constant
	/// <summary>
	/// Values from 1001 are unit-bound skills and values from 2001 are general ones. Members
	/// without an explicit value number themselves in order, so adding or removing one shifts every
	/// later ID.
	/// </summary>
	public enum PlayerPassiveSkillID {
		None	= 0,
		
		UnitHpUp = 1001,
		UnitAtkUp ,
		UnitRecUp ,
		UnitBombUp ,
		UnitHpUpForAttr ,
		UnitAtkUpForAttr ,
		UnitRecUpForAttr ,
		UnitBombUpForAttr ,
		UnitStartSkillTurn ,
		UnitRecoverAfter ,
		UnitAbnormalProtect ,
		UnitReduceDamageFromAttr ,
		UnitAtkUpAtFeverMode ,
		UnitRecUpAtFeverMode , 
		UnitRecoverByAttackDamage ,
		
		AtkUpForAttr = 2001 , 	//属性別攻撃力アップ		//(属性に対してアップする固定式の効果)
		HpUpForAttr	,			//属性別HPアップ			//(属性に対してアップする固定式の効果)
		RecUpForAttr ,			//属性別回復力アップ		//(属性に対してアップする固定式の効果)
		AtkUpForType ,			//タイプ別攻撃力アップ		//(タイプに対してアップする固定式の効果)
		HpUpForType ,			//タイプ別HPアップ			//(タイプに対してアップする固定式の効果)
		RecUpForType ,			//タイプ別回復力アップ		//(タイプに対してアップする固定式の効果)
		AtkUpForAll	,			//全クロス攻撃力アップ		//(クロスに対してアップする固定式の効果)
		HpUpForAll ,			//全クロスHPアップ			//(クロスに対してアップする固定式の効果)
		RecUpForAll ,			//全クロス回復力アップ		//(クロスに対してアップする固定式の効果)
		AllUpForAttr ,			//属性別ALLアップ			//(属性に対してアップする固定式の効果)
		AllUpForType ,			//タイプ別ALLアップ			//(タイプに対してアップする固定式の効果)
		
		AtkUpByAttrCount ,		//属性数別攻撃力アップ					//(属性数に対してアップする可変式の効果)
		HpUpByAttrCount ,		//属性数別HPアップ						//(属性数に対してアップする可変式の効果)
		RecUpByAttrCount ,		//属性数別回復力アップ					//(属性数に対してアップする可変式の効果)
		AtkUpByDropCount ,		//ドロップ数別攻撃力アップ				//(ドロップ数に対してアップする可変式の効果)
		RecUpByDropCount ,		//ドロップ数別回復力アップ				//(ドロップ数に対してアップする可変式の効果)
		AtkUpForAttrByDropCount ,	//属性別ドロップ数攻撃力アップ		//(ドロップ数を超えてアップすることもできる可変式の効果)
		RecUpForAttrByDropCount ,	//属性別ドロップ数回復力アップ		//(ドロップ数を超えてアップすることもできる可変式の効果)
		/// <summary>
		/// When the dropped stones include both attributes, the first one is used.
		/// </summary>
		AtkUpByDropTwoAttrs ,		//ドロップ別ふたつの属性攻撃力アップ	//ドロップ内の属性がet_attr01 と et_attr02 そろっている場合は先行を採用
		RecUpByDropTwoAttrs ,		//ドロップ別ふたつの属性回復力アップ
		AtkUpByDropAttrCount ,				//ドロップ別属性数攻撃力アップ
		RecUpByDropAttrCount ,				//ドロップ別属性数回復力アップ
		
		AtkUpByAttrDropCount ,				//属性別ドロップ数攻撃力アップ
		RecUpByAttrDropCount ,				//属性別ドロップ数回復力アップ
		
		BombUpByDropCountOver ,				//ドロップ数を超えた場合のボム加算	//超えた場合の計算

		BombUpByDropCountUnder ,			//ドロップ数が未満の場合のボム加算	//未満の場合の計算
		
		AtkUpByHpMax ,						//HP最大の場合の攻撃力アップ
		
		AtkUpForAttrByHpMax ,				//ＨＰ最大の場合の属性攻撃力アップ
		
		AtkUpByHpOver ,						//ＨＰ以上の場合の攻撃力アップ
		AtkUpByHpUnder ,					//ＨＰ未満の場合の攻撃力アップ
		
		ReduceDamageByHpMax,				//ＨＰ最大の場合のダメージ減算
		
		/// <summary>
		/// Per its comment, the unit does not die while HP is at or above the argument.
		/// </summary>
		UndeadByHpOver,						//ＨＰ以上の場合の死なないスキル		// HPが引数以上になったとき死なない
		
		ReduceDamageFromAttr,				//敵属性に対する固定値ダメージ減算
		
		CoinUp,								//コインアップ
		RecoverAfter,						//戦闘終了時に回復する
		BombUp,								//ボム加算
		BombRangeUp,						//ボム範囲拡大
		
		//複合パターン
		HpAndAtkUpForAttr,					//攻撃力＆ＨＰ上昇（属性ごと）
		AtkAndRecUpForAttr,					//攻撃力＆回復力上昇（属性ごと）
		
		HpAndRecUpForAttr,					//HP＆回復力上昇（属性ごと）
		HpAndAtkUpForType,					//HP＆攻撃力上昇（タイプごと）
		AtkAndRecUpForType,					//攻撃力＆回復力上昇（タイプごと）
		HpAndRecUpForType,					//HP＆回復力上昇（タイプごと）
	}
	#endregion

	#region Variable
	protected PlayerPassiveSkillEventClass Events;
	/// <summary>
	/// Raw integer arguments for the skill. Subclasses fill them before Initialize reads them.
	/// </summary>
	protected List<int> mIntegerArgs;											// スキル取得処理分のため（スキルに依存しない共通処理と見せかけて分岐用）
	public abstract int ID { get; }

	#endregion

	public PlayerPassiveSkillBase( PlayerPassiveSkillEventClass events )
	{
		Events = events;
		// Starts empty, so Initialize throws unless arguments have been added first.
		mIntegerArgs = new List<int>();
	}

	public List<int> IntegerArgs { get { return mIntegerArgs; } }

	/// <summary>
	/// Must return how many bytes were consumed from buffer at offset. The base class consumes
	/// nothing.
	/// </summary>
	public virtual int Read( byte[] buffer, int offset ) {
		return 0;																	// 読み込み済みのデータ数をreturnする
	}

	public virtual void Initialize() {
		int i = 0;
		// The layout is: linked skill ID, then a condition count, then the conditions. The list
		// must hold at least two entries.
		int LinkedSkillID = mIntegerArgs[i]; i++;									//これ以降に入っている群のサイズと中身
		// A negative count here throws when the array is created.
		int[] Conditions = new int[mIntegerArgs[i]]; i++;							//可変個数分の件数
		for( int k = 0 ; k < Conditions.Length ; k ++ ){
			Conditions[k] = mIntegerArgs[i];
			i++;																	//残りの可変個数分の件数
		}
	}

	/// <summary>
	/// ステージ開始時に使用するコール（HPをパーセントで減らす、味方全体の回復量を減らす、ボスキャラのHP上昇）
	/// </summary>
	/// <param name="ppsi">Ppsi.</param>
	public virtual bool CheckSkillForStage(PlayerPassiveSkillManager.PlayerPassiveSkillInfo ppsi) {
		// The default is no stage-start effect.
		return false;
	}
	
	/// <summary>
	/// スキル発動用
	/// </summary>
	public virtual bool CheckSkillAfter( TouchColliderInfo[] linkedDrops ,  PlayerPassiveSkillManager.PlayerPassiveSkillInfo ppsi ) {
		return false;
	}

	/// <summary>
	/// スキル倍率を計算する
	/// </summary>
	public virtual SkillAffectResult.SkillResult GetSkillMul(
		PlayerPassiveSkillManager.PlayerPassiveSkillInfo ppsi
	) {
		// The default is an empty result, meaning no multiplier effect.
		return new SkillAffectResult.SkillResult();
	}

	/// <summary>
	/// バトル終了後のスキル取得
	/// </summary>
	public virtual SkillAffectResult.SkillResult GetSkillAfter(
		PlayerPassiveSkillManager.PlayerPassiveSkillInfo ppsi
	) {
		return new SkillAffectResult.SkillResult();
	}
}
