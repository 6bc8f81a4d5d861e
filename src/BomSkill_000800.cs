/*
 * Bomb skill 8 hits random tiles instead of a directional area. A DamageCalc pass draws posCount
 * distinct random locations, tagged with the marker's count, into m_BombSkillAffectLists, damages
 * any enemy standing on them, and keeps the list. An Effect pass plays sound and effects at the
 * stored locations, then removes the entries for that count and drops the list once it is empty. A
 * call carrying only Effect therefore relies on an earlier DamageCalc call having filled the list;
 * otherwise it only calls Finish.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class BomSkill_000800 : BomSkillBase
{
	/// <summary>
	/// This field is shared between calls and coroutines, and it stays null until a DamageCalc pass
	/// creates it.
	/// </summary>
	private List<BomSkillManager.BombSkillAffectLocation>[]	m_BombSkillAffectLists = null;
	
	public BomSkill_000800( int[] args, BomSkillEventClass events ) : base( args, events )
	{
	}
	
	public override int ID
	{
		get{ return 8; }
	}
	
	public override void InvocationSkill( BomSkillManager.BombSkillMarker bombSkill, float sBombMul, ExecType execType, Handler Finish )
	{
		StagePlayerMonsterManager.MonsterStatus.UnitParam	mUnitMainParam = StagePlayerMonsterManager.GetInstance().GetPlayerUnit( bombSkill.unitIdx ).mainParam;
		// Argument 0 is the number of random tiles, not a range.
		int posCount = mIntegerArgs[0];
		BombInfo				bInfo = GetBombInfo();
		int	pow = mUnitMainParam.bombpow;
		// No passive range bonus applies here, only bomb power scaled by the percent multiplier.
		pow = (int)(pow * bInfo.bombMul * sBombMul);

		BomSkillManager.GetInstance().StartCoroutine(RandomBombDamagesToEnemyCoroutine( bombSkill, posCount, pow, bInfo.attr, execType, Finish ));
	}

	private IEnumerator RandomBombDamagesToEnemyCoroutine( BomSkillManager.BombSkillMarker bombSkill, int posCount, int dmg, int attr, ExecType execType, Handler Finish )
	{
		// Only one slot list is used, so the outer loops run once.
		int	count = 1;
		
		// ダメージ計算
		if( (execType & ExecType.DamageCalc) != 0 )
		{
			if( m_BombSkillAffectLists == null )
			{
				// リストの生成
				m_BombSkillAffectLists = new List<BomSkillManager.BombSkillAffectLocation>[count];
				for( int i = 0; i < count; i++ )
				{
					m_BombSkillAffectLists[i] = new List<BomSkillManager.BombSkillAffectLocation>();
				}
			}
		}
		if( m_BombSkillAffectLists != null )
		{
			// 対象位置の選択
			for( int i = 0; i < count; i++ )
			{
				bool bWait = true;
				// The flag is cleared by the child's Finish, so this coroutine polls each frame
				// until the child is done.
				BomSkillManager.GetInstance().StartCoroutine(RandomBombDamageToEnemyCoroutine( bombSkill, i, posCount, dmg, attr, execType, delegate () { bWait = false;} ));

				while(bWait)
				{
					yield return 0;
				}
			}
		}
		if( (execType & ExecType.Effect) != 0 )
		{
			if( m_BombSkillAffectLists != null )
			{
				bool bDelete = true;
				
				// エフェクト演出
				for( int i = 0; i < count; i++ )
				{
					// Reverse order keeps RemoveAt from shifting entries not yet visited.
					for(int r=m_BombSkillAffectLists[i].Count-1; 0<=r; r--)
					{
						if(m_BombSkillAffectLists[i][r].count == bombSkill.count)
						{
							m_BombSkillAffectLists[i].RemoveAt(r);
						}
					}
					if(m_BombSkillAffectLists[i].Count == 0)
					{
						m_BombSkillAffectLists[i] = null;
					}
					else
					{
						bDelete = false;
					}
				}

				// The whole array is dropped only when every slot has emptied, so a later
				// DamageCalc rebuilds it.
				if(bDelete)
				{
					m_BombSkillAffectLists = null;
				}
			}
		}
		Finish();
	}

	private IEnumerator RandomBombDamageToEnemyCoroutine( BomSkillManager.BombSkillMarker bombSkill, int i, int posCount, int dmg, int attr, ExecType execType, Handler Finish )
	{
		int li;
		int la;
		
		// ダメージ計算
		if( (execType & ExecType.DamageCalc) != 0 )
		{
			BomSkillManager.BombSkillAffectLocation	checkLocation = null;
			// リストの生成
			for( int r = 0; r < posCount; r++ )
			{
				// 対象位置の決定
				bool	bNewLocation = false;
				while(!bNewLocation)
				{
					// Integer Random.Range excludes the maximum, so li is 0 to 6, and la is 0 to 4
					// when CheckHEXLineLevel returns 1 and 0 to 5 otherwise.
					li = UnityEngine.Random.Range(0, 7);
					if(DropFactory.GetInstance().CheckHEXLineLevel(li) == 1)
					{
						la = UnityEngine.Random.Range(0, 5);
					}
					else
					{
						la = UnityEngine.Random.Range(0, 6);
					}
					
					checkLocation = new BomSkillManager.BombSkillAffectLocation( bombSkill.count, li, la );
					bNewLocation = true;
					
					// 同一箇所チェック
					if(m_BombSkillAffectLists[i].Contains( checkLocation ))
					{
						bNewLocation = false;
					}
				}
				m_BombSkillAffectLists[i].Add( checkLocation );
			}
		}
		// This walks every stored location, but damage and effects apply only to those tagged with
		// this marker's count.
		for( int r = 0; r < m_BombSkillAffectLists[i].Count; r++ )
		{
			BomSkillManager.BombSkillAffectLocation	checkLocation = m_BombSkillAffectLists[i][r];
			li = checkLocation.Li;
			la = checkLocation.La;
			
			// マップ範囲内のみ対象
			WavEnemyManager.MapLocation2	cLoc = new WavEnemyManager.MapLocation2(li, la);
			// Locations that the enemy manager reports as outside the map are skipped.
			if( WavEnemyManager.GetInstance().CheckDestLocationInMap(cLoc, MonsterSizeDefine.MonsterSize.Normal) )
			{
				// ダメージ計算
				if( (execType & ExecType.DamageCalc) != 0 )
				{
					// ダメージの発射
					if(checkLocation.count == bombSkill.count)
					{
						// A result of -1 means no enemy stands there; bCalc is still set below.
						int enemyId = WavEnemyManager.GetInstance().CheckEnemyAtLocationOnMap( li, la, -1, MonsterSizeDefine.MonsterSize.Normal, false );
						if(enemyId != -1)
						{
							int eDmg = BomSkillManager.GetInstance().CalcBombDamegeForEnemy(dmg, attr, enemyId);
							PlayerAttackDefinition.Advantage	advn = PlayerAttackDefinition.EnemyAdvantage(
																									(PlayerAttackDefinition.Attribute)(attr),
																									(PlayerAttackDefinition.Attribute)WavEnemyManager.GetInstance().GetAttribute(enemyId));

							WavEnemyManager.GetInstance().AddEnemyDamage( enemyId, eDmg, 0, attr, advn, bombSkill.unitIdx, -1 );
						}
						checkLocation.bCalc = true;
					}
				}
				
				// エフェクト演出
				if( (execType & ExecType.Effect) != 0 )
				{
					// エフェクトの発射
					if(checkLocation.count == bombSkill.count)
					{
						SoundManager.GetInstance().PlaySound("SE_ZIP_0133", 0);
						
						GameObject	go = BomSkillManager.GetInstance().CreateBombSkillEffect( attr );
						Vector3	pos = DropFactory.GetInstance().GetPosition(li, la);
						// z is replaced with the player bomb effect depth from the depth manager.
						pos.z = DepthManager.GetInstance().PlayerBombSkillEffectDepth;
						go.transform.localPosition = pos;
						go.SetActive( true );
						
						checkLocation.bEffect = true;
					}
				}
			}
		}
		// Finish waits until the manager reports that no effect is running.
		while(BomSkillManager.GetInstance().IsEffectExecuting())
		{
			yield return 0;
		}
		Finish();
	}

	public override BombInfo GetBombInfo()
	{
		BomSkillBase.BombInfo	binfo = new BomSkillBase.BombInfo();
		// Argument 1 is a percent multiplier and argument 2 a one-based attribute; range and
		// directions stay at their defaults.
		float bombMul 	= mIntegerArgs[1] / 100.0f;
		int	attr 		= mIntegerArgs[2] - 1;
		
		binfo.bombMul	= bombMul;
		binfo.attr		= attr;
		
		return binfo;
	}
}
