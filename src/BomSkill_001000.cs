/*
 * Hits one randomly chosen living enemy with bomb damage multiplied by an attack count, split into
 * a DamageCalc pass and an Effect pass. For each marker count, the DamageCalc pass picks a target
 * once and stores its map location in a dictionary, then records it in a list and deals the
 * multiplied damage at that location. The Effect pass plays a sound and spawns an effect at the
 * same recorded location. After an Effect pass, both the list and the dictionary entry for that
 * count are discarded, and Finish runs once effects stop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ボムスキル効果クラス：盤上ランダムな敵モンスターにボム攻撃力×倍率 の属性ダメージ×攻撃回数分
/// </summary>
public class BomSkill_001000 : BomSkillBase
{
	/// <summary>
	/// Chosen target location per marker count, so a repeated DamageCalc pass for the same count
	/// reuses the earlier pick instead of rolling again.
	/// </summary>
	Dictionary<int, WavEnemyManager.MapLocation2> m_BombSkillAffectEnemies = null;
	private List<BomSkillManager.BombSkillAffectLocation> m_BombSkillAffectList = null;

	public BomSkill_001000(int[] args, BomSkillEventClass events)
		:base(args, events)
	{
		m_BombSkillAffectEnemies = new Dictionary<int, WavEnemyManager.MapLocation2>();
	}

	public override int ID {
		get { return 10; }
	}
	public override void InvocationSkill (BomSkillManager.BombSkillMarker bombSkill, float sBombMul, ExecType execType, Handler Finish)
	{
		StagePlayerMonsterManager.MonsterStatus.UnitParam unitParam = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerUnit(bombSkill.unitIdx).mainParam;

		// Argument 0 is the attack count, while GetBombInfo reads the multiplier and attribute
		// from arguments 1 and 2.
		int atkCount = mIntegerArgs[0];

		BombInfo info = GetBombInfo();

		int dmg = unitParam.bombpow;
		dmg = ( int )( dmg * info.bombMul * sBombMul );

		// The coroutine runs on the BomSkillManager instance, so InvocationSkill returns before
		// damage is applied and callers must wait for Finish.
		BomSkillManager.GetInstance().StartCoroutine(RandomBombDamagesToEnemyCoroutine(bombSkill, atkCount, dmg, info.attr, execType, Finish));
	}

	private IEnumerator RandomBombDamagesToEnemyCoroutine(BomSkillManager.BombSkillMarker bombSkill, int atkCount , int dmg ,int attr, ExecType execType, Handler Finish)
	{
		if( (execType & ExecType.DamageCalc) != 0 )
		{
			if( m_BombSkillAffectList == null )
			{
				m_BombSkillAffectList = new List<BomSkillManager.BombSkillAffectLocation>();
			}

			// 計算ルーチン
			if( m_BombSkillAffectEnemies.ContainsKey(bombSkill.count) == false )
			{
				int eCnt = AbstractManager<WavEnemyManager>.GetInstance().GetEnemyCount();
				// Only enemies still alive are candidates.
				List<int> aliveIdx = new List<int>();
				for( int i = 0; i < eCnt; i++ )
				{
					if( AbstractManager<WavEnemyManager>.GetInstance().GetEnemyStatusByIdx(i).IsDead() == false )
					{
						aliveIdx.Add( i );
					}
				}
				// Random.Range with ints excludes the upper bound; if no enemy is alive,
				// r runs from 0 to eCnt-1 as before.
				int r = aliveIdx.Count > 0 ? aliveIdx[Random.Range(0 , aliveIdx.Count)] : Random.Range(0 , eCnt);
				WavEnemyManager.EnemyStatus enemy
				= AbstractManager<WavEnemyManager>.GetInstance().GetEnemyStatusByIdx(r);

				WavEnemyManager.MapLocation2 cLoc = new WavEnemyManager.MapLocation2( enemy.Li, enemy.La );

				m_BombSkillAffectEnemies.Add( bombSkill.count, cLoc );
			}
		}
		// Without a list built by a DamageCalc pass, an Effect-only call skips the inner coroutine
		// and just finishes.
		if( m_BombSkillAffectList != null )
		{
			bool bWait = true;
			BomSkillManager.GetInstance().StartCoroutine(RandomBombDamageToEnemyCoroutine(bombSkill, atkCount, dmg, attr, execType, delegate() {
				bWait = false;
			}));
			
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
			// Drops the pick so the next activation with this count rolls a new target.
			if( m_BombSkillAffectEnemies.ContainsKey( bombSkill.count ) == true )
			{
				m_BombSkillAffectEnemies.Remove( bombSkill.count );
			}
		}
		
		Finish();
	}

	private IEnumerator RandomBombDamageToEnemyCoroutine( BomSkillManager.BombSkillMarker bombSkill, int atkCount, int dmg, int attr, ExecType execType, Handler Finish )
	{
		if( (execType & ExecType.DamageCalc) != 0 )
		{
			BomSkillManager.BombSkillAffectLocation checkLocation = null;
			// The outer coroutine always stores this key before a DamageCalc pass reaches here, so
			// the lookup finds it.
			WavEnemyManager.MapLocation2 cLoc = m_BombSkillAffectEnemies[bombSkill.count];
			checkLocation = new BomSkillManager.BombSkillAffectLocation( bombSkill.count , cLoc.Li, cLoc.La );
			m_BombSkillAffectList.Add( checkLocation );
		}

		for( int i = 0; i < m_BombSkillAffectList.Count; i++ )
		{
			BomSkillManager.BombSkillAffectLocation checkLocation = m_BombSkillAffectList[i];
			int li = checkLocation.Li;
			int la = checkLocation.La;

			if( AbstractManager<WavEnemyManager>.GetInstance().CheckDestLocationInMap(
				new WavEnemyManager.MapLocation2(li, la), MonsterSizeDefine.MonsterSize.Normal) == true )
			{
				// When no enemy is found at the stored location (-1), no damage is dealt, but the
				// entry is still marked calculated.
				if( (execType & ExecType.DamageCalc) != 0 && checkLocation.count == bombSkill.count )
				{
					int enemyId = AbstractManager<WavEnemyManager>.GetInstance().CheckEnemyAtLocationOnMap(
						li, la, -1, MonsterSizeDefine.MonsterSize.Normal);
					
					if( enemyId != -1 )
					{	
						int eDmg = AbstractManager<BomSkillManager>.GetInstance().CalcBombDamegeForEnemy(dmg, attr, enemyId);
						// All hits land as one AddEnemyDamage call: a per-hit 400 with atkCount 3
						// becomes 1200.
						eDmg *= atkCount;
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
		
		// Argument 1 is a percentage, 250 giving 2.5, and argument 2 a one-based attribute.
		float bombMul = (float)(mIntegerArgs[1] / 100.0f);
		int attr = mIntegerArgs[2] - 1;
		
		info.bombMul = bombMul;
		info.attr = attr;
		return info;
	}
}
