/*
 * Deals bomb damage to every living enemy in two passes chosen by the ExecType flags.
 * InvocationSkill scales the unit's bomb power and hands off to a coroutine on the BomSkillManager
 * instance. With DamageCalc, the coroutine records each live enemy's map location, tagged with the
 * marker's count, and applies damage there. With Effect, it plays a sound and spawns an effect at
 * those recorded locations. The list is kept between calls until an Effect pass clears it, so an
 * Effect-only call with no earlier DamageCalc pass draws nothing; Finish runs once effects stop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ボムスキル効果クラス：全体の敵モンスターに ボム攻撃力×倍率 の属性ダメージ
/// </summary>
public class BomSkill_000900 : BomSkillBase
{
	/// <summary>
	/// Locations recorded by a DamageCalc pass and reused by the Effect pass; null until a
	/// DamageCalc pass and again after an Effect pass.
	/// </summary>
	private List<BomSkillManager.BombSkillAffectLocation> m_BombSkillAffectList = null;

	public BomSkill_000900(int[] args, BomSkillEventClass events)
		:base(args, events)
	{}

	public override int ID {
		get { return 9; }
	}
	public override void InvocationSkill (BomSkillManager.BombSkillMarker bombSkill, float sBombMul, ExecType execType, Handler Finish)
	{
		StagePlayerMonsterManager.MonsterStatus.UnitParam unitParam = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerUnit(bombSkill.unitIdx).mainParam;
		BombInfo info = GetBombInfo();
		
		int dmg = unitParam.bombpow;
		// For example bombpow 1000, argument 150 (bombMul 1.5) and sBombMul 1.2 give 1800; the
		// cast truncates toward zero.
		dmg = ( int )( dmg * info.bombMul * sBombMul );
		
		BomSkillManager.GetInstance().StartCoroutine(_BombDamagesToAllEnemiesCoroutine(bombSkill, dmg, info.attr, execType, Finish));
	}

	private IEnumerator _BombDamagesToAllEnemiesCoroutine(
		BomSkillManager.BombSkillMarker bombSkill
		, int dmg, int attr
		, ExecType execType
		, Handler Finish)
	{
		if( (execType & ExecType.DamageCalc) != 0 && m_BombSkillAffectList == null )
		{
			m_BombSkillAffectList = new List<BomSkillManager.BombSkillAffectLocation>();
		}

		// Both passes need the list; it is absent only when no DamageCalc pass has built it, and
		// then nothing is damaged or drawn.
		if( m_BombSkillAffectList != null )
		{
			bool bWait = true;
			BomSkillManager.GetInstance().StartCoroutine(BombDamageToAllEnemyCoroutine(bombSkill, dmg, attr, execType, delegate() {
				bWait = false;
			}));
			
			// Polls once per frame until the inner coroutine calls back, so the list is cleared
			// only after it has been walked.
			while(bWait)
			{
				yield return 0;
			}
		}

		if( (execType & ExecType.Effect) != 0 )
		{
			if( m_BombSkillAffectList != null )
			{
				m_BombSkillAffectList.Clear();
				m_BombSkillAffectList = null;
			}
		}
		
		Finish();
	}

	private IEnumerator BombDamageToAllEnemyCoroutine( BomSkillManager.BombSkillMarker bombSkill, int dmg, int attr, ExecType execType, Handler Finish )
	{
		if( (execType & ExecType.DamageCalc) != 0 )
		{
			// 計算ルーチン
			for( int i = 0; i < AbstractManager<WavEnemyManager>.GetInstance().GetEnemyCount(); i++ )
			{
				WavEnemyManager.EnemyStatus enemy
					= AbstractManager<WavEnemyManager>.GetInstance().GetEnemyStatusByIdx(i);
				if( enemy.IsDead() == false)
				{
					BomSkillManager.BombSkillAffectLocation checkLocation = null;
					// 対象だったら
					int li = enemy.Li;
					int la = enemy.La;
					// The marker's count tags each entry so the later loop acts only on entries of
					// this activation.
					checkLocation = new BomSkillManager.BombSkillAffectLocation( bombSkill.count, li, la );
					
					m_BombSkillAffectList.Add( checkLocation );
				}
			}
		}

		for( int i = 0; i < m_BombSkillAffectList.Count; i++ )
		{
			BomSkillManager.BombSkillAffectLocation checkLocation = m_BombSkillAffectList[i];
			int li = checkLocation.Li;
			int la = checkLocation.La;

			if( AbstractManager<WavEnemyManager>.GetInstance().CheckDestLocationInMap(
				new WavEnemyManager.MapLocation2(li, la), MonsterSizeDefine.MonsterSize.Normal) == true )
			{
				if( (execType & ExecType.DamageCalc) != 0 && checkLocation.count == bombSkill.count )
				{
					int enemyId = AbstractManager<WavEnemyManager>.GetInstance().CheckEnemyAtLocationOnMap(
						li, la, -1, MonsterSizeDefine.MonsterSize.Normal);
					
					if( enemyId != -1 )
					{	
						int eDmg = AbstractManager<BomSkillManager>.GetInstance().CalcBombDamegeForEnemy(dmg, attr, enemyId);
						PlayerAttackDefinition.Advantage advn =
							PlayerAttackDefinition.EnemyAdvantage(
							(PlayerAttackDefinition.Attribute)attr,
							(PlayerAttackDefinition.Attribute)AbstractManager<WavEnemyManager>.GetInstance().GetAttribute(enemyId));
						
						AbstractManager<WavEnemyManager>.GetInstance().AddEnemyDamage(
							enemyId, eDmg, 0, attr, advn, bombSkill.unitIdx, -1);
						
					}
					checkLocation.bCalc = true;
				}
				if( (execType & ExecType.Effect) != 0 && checkLocation.count == bombSkill.count )
				{
					AbstractManager<SoundManager>.GetInstance().PlaySound("SE_ZIP_0133");
					
					GameObject go = AbstractManager<BomSkillManager>.GetInstance().CreateBombSkillEffect(attr);
					Vector3 pos = AbstractManager<DropFactory>.GetInstance().GetPosition(li, la);
					pos.z = AbstractManager<DepthManager>.GetInstance().PlayerBombSkillEffectDepth;
					go.transform.localPosition = pos;
					go.SetActive( true );
					checkLocation.bEffect = true;
				}
			}
			
		}
		
		while( AbstractManager<BomSkillManager>.GetInstance().IsEffectExecuting() )
		{
			yield return 0;
		}

		Finish();
	}

	public override BombInfo GetBombInfo ()
	{
		BombInfo info = new BombInfo();
		
		// Argument 0 is a percentage and argument 1 a one-based attribute, so 150 becomes 1.5 and
		// 2 becomes attr 1.
		float bombMul = (float)(mIntegerArgs[0] / 100.0f);
		int attr = mIntegerArgs[1] - 1;
		
		info.bombMul = bombMul;
		info.attr = attr;
		
		return info;
	}
}
