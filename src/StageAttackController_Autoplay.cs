/*
 * Plans an automatic move as a chain of touches: stone touches (type 0, id is the stone id) ending
 * in one enemy collider touch (type is the collider number, id is the EnemyID).
 * ThinkAutoplayTouchs is the entry point: it runs the enemy planner with several connect-policy
 * lists, and only if that yields nothing does it run the per-cell planner, keeping the longest
 * chain. Both planners seed the list with one target, then call SelectLastStoneFor again and again
 * to find a random neighbouring stone and insert it at the front, so index 0 is the first touch.
 * The class keeps no state between calls; the board is read through the drop, enemy and player
 * managers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using EnemyStatus = WavEnemyManager.EnemyStatus;
using MapLocation2 = WavEnemyManager.MapLocation2;
using MonsterSize = MonsterSizeDefine.MonsterSize;

public class StageAttackController_Autoplay {
	/// <summary>
	/// タッチ情報
	/// </summary>
	public class AutiplayTouchInfo {
		/// <summary>
		/// 0 means a stone, with a stone id in TouchID; 1 or more is an enemy collider number, with
		/// the enemy's EnemyID in TouchID.
		/// </summary>
		public int TouchType;
		public int TouchID;

		public AutiplayTouchInfo(int touchType, int touchId) {
			TouchType = touchType;
			TouchID = touchId;
		}
	}

	private enum AutoplayPolicy {
		None,
		/// <summary>
		/// 1体の敵を集中攻撃
		/// </summary>
		AttackOneEnemy,
		/// <summary>
		/// プレイヤーのHP回復を優先
		/// </summary>
		HealPlayerHP,
	}

	private enum EnemyConnectPolicy {
		None,
		/// <summary>
		/// 虹属性を最優先
		/// </summary>
		Rainbow,
		/// <summary>
		/// 属性を優先
		/// </summary>
		Attribute,
		/// <summary>
		/// 属性を優先するが、虹属性は除外
		/// </summary>
		AttributeExcludeRainbow,
		/// <summary>
		/// 敵の周囲を優先
		/// </summary>
		Location,
		/// <summary>
		/// ランダムだが、ドロップ属性は除外
		/// </summary>
		RandomExcludeAttribute,
		/// <summary>
		/// ランダム
		/// </summary>
		Random,
	};

	private enum EnemySelectFilter {
		None,
		HpSmall,
		HpLarge,
		ATLSmall,
		ATLLarge,
		Attribute,
		Random1,
	}

	public StageAttackController_Autoplay() {
		
	}

	void OnDestroy() {
	}

	/// <summary>
	/// オートプレイ用のタッチ情報を生成
	/// </summary>
	/// <returns></returns>
	public List<AutiplayTouchInfo> ThinkAutoplayTouchs() {
		List<AutiplayTouchInfo> touchList = null;

		// 使用するとプレイヤーのHPが回復できる or 回復できそうならHP回復優先方針を使用する
		List<AutoplayPolicy> autoplayPolicyList = new List<AutoplayPolicy>();

		// This is false here, so HealPlayerHP is appended after AttackOneEnemy and runs only when
		// the attack pass kept no chain.
		bool usingPolicyHealPlayerHP = false;

		autoplayPolicyList.Add(AutoplayPolicy.AttackOneEnemy);
		if (usingPolicyHealPlayerHP) {
			autoplayPolicyList.Insert(0, AutoplayPolicy.HealPlayerHP);
		} else {
			autoplayPolicyList.Add(AutoplayPolicy.HealPlayerHP);
		}
		for (int ai = 0; ai < autoplayPolicyList.Count; ai++) {
			AutoplayPolicy policy = autoplayPolicyList[ai];

			int reqTourhCharaCount = 0;

			switch (policy) {
			// 1体の敵を集中して攻撃するか
			case AutoplayPolicy.None:
			case AutoplayPolicy.AttackOneEnemy:
			default:
			{
				// Up to 39 plans are drawn. A chain of 39 or more touches ends the search early;
				// otherwise the longest chain wins, and ties keep the earlier one. attributeId
				// cycles 1, 2, 3, 4 (i = 5 gives 2) to pick the connect-policy list.
				reqTourhCharaCount = 39;
				int iLoop = 39;
				for (int i = 0; i < iLoop; i++) {
					int attributeId = (i % 4) + 1;

					List<AutiplayTouchInfo> temp = ThinkAutoplayTouchsForOneEnemy(attributeId);
					if (temp != null && temp.Count > 0) {
						if (touchList == null) {
							touchList = temp;
						} else if (touchList.Count < temp.Count) {
							touchList = temp;
						}
					}
					if (touchList != null && touchList.Count >= reqTourhCharaCount) {
						break;
					}
				}
				break;
			}

			case AutoplayPolicy.HealPlayerHP: // プレイヤーのHPを回復するか
			{
				// Each non-empty cell of the 7-line by 6-lane grid is planned four times because
				// the neighbour picks are random. The longest chain over all cells and tries is
				// kept, with no early exit.
				int consecutiveCount = 4;
				for (int li = 0; li < 7; li++) {
					int lineIdx = li;
					for (int la = 0; la < 6; la++) {
						// 一段目は 5番目がない
						if (DropFactory.GetInstance().CheckHEXLineLevel(lineIdx) == 1 && la == 5) {
							continue;
							}
						int laneIdx = la;
						int stoneId = StageDropManager.GetInstance().FindStone(lineIdx, laneIdx);
						if (stoneId == -1) {
							continue;
						}

						for (int i = 0; i < consecutiveCount; i++) {
							List<AutiplayTouchInfo> temp = ThinkAutoplayTouchsForSimple(lineIdx, laneIdx);
							if (temp != null && temp.Count > 0) {
								if (touchList == null) {
									touchList = temp;
								} else if (touchList.Count < temp.Count) {
									touchList = temp;
								}
							}
						}
					}
				}
				break;
			}
			}

			if (touchList != null) {
				break;
			}
		}

		return touchList;
	}

	/// <summary>
	/// lastConnectPolicy selects a policy list below, from 1 to 5; any other value acts like 1. The
	/// result is empty when no enemy can be reached; otherwise it holds stones, with the enemy
	/// touch last.
	/// </summary>
	public List<AutiplayTouchInfo> ThinkAutoplayTouchsForOneEnemy(int lastConnectPolicy = 1) {
		List<AutiplayTouchInfo> touchList = new List<AutiplayTouchInfo>();
		AutiplayTouchInfo touchInfo = null;

		int touchType, touchId, li, la;
		MapLocation2 destLoc;
		int destAttr = -1;

		int destAttType = 0;

		// This new list of enemies shrinks as enemies prove unreachable, and SelectOneEnemy may
		// reorder it.
		int numOfEnemies = AbstractManager<WavEnemyManager>.GetInstance().GetEnemyCount();
		List<EnemyStatus> checkEnemyList = new List<EnemyStatus>();
		for (int i = 0; i < numOfEnemies; i++) {
			checkEnemyList.Add(AbstractManager<WavEnemyManager>.GetInstance().GetEnemyStatusByIdx(i));
		}

		EnemyStatus targetEnemy = null;
		MonsterSize enemySize = MonsterSize.Normal;
		int tryCountL = 0, tryCount = 0;
		bool retryFlag = true;
		while (retryFlag && checkEnemyList.Count > 0) {
			if (targetEnemy == null) {
				targetEnemy = SelectOneEnemy(checkEnemyList);
				// SelectOneEnemy indexes element 0, so it needs at least one live enemy; the loop
				// runs only while the list holds one.
				enemySize = targetEnemy.GetMapSize();

				// Sets the attempt budget: attempts go on while tryCount < tryCountL, and a
				// negative start adds weak-point attempts. A Normal enemy gets tries at 0 and 1,
				// two in all. A Medium enemy with 2 weak points starts at -2, with tries at -2 and
				// -1 on listed points and at 0 to 3 on generated points, six in all.
				switch (enemySize) {
				case MonsterSize.Normal:
				default:
					tryCountL = 1;
					tryCount = 0;
					break;
				case MonsterSize.Medium1:
					tryCountL = 3;
					tryCount = -targetEnemy.weakPoints.Count;
					break;
				case MonsterSize.Medium2:
					tryCountL = 3;
					tryCount = -targetEnemy.weakPoints.Count;
					break;
				case MonsterSize.Maximum:
					tryCountL = 6;
					tryCount = -targetEnemy.weakPoints.Count;
					break;
				}
			}

			// 探索対象敵ステータス取得
			touchId = targetEnemy.sStatus.EnemyID;

			// A Normal enemy is touched on collider 1. A larger enemy uses a randomly indexed
			// listed weak point while tryCount is negative and a MakeWeakPoint result after that,
			// converted to a collider number.
			switch (enemySize) {
			case MonsterSize.Normal:
			default:
				touchType = 1;
				break;
			case MonsterSize.Medium1:
				if (tryCount < 0) {
					// 弱点リストで順番に探索
					int idx = UnityEngine.Random.Range(0, targetEnemy.weakPoints.Count);
					touchType = (int)AbstractManager<WavEnemyManager>.GetInstance().ConvertWeakPointPosToStageEnemyCollider(targetEnemy.weakPoints[idx]);
				} else {
					// ランダムで探索
					touchType = (int)AbstractManager<WavEnemyManager>.GetInstance().ConvertWeakPointPosToStageEnemyCollider(AbstractManager<WavEnemyManager>.GetInstance().MakeWeakPoint(targetEnemy));
				}
				break;
			case MonsterSize.Medium2:
				if (tryCount < 0) {
					// 弱点リストで順番に探索
					int idx = UnityEngine.Random.Range(0, targetEnemy.weakPoints.Count);
					touchType = (int)AbstractManager<WavEnemyManager>.GetInstance().ConvertWeakPointPosToStageEnemyCollider(targetEnemy.weakPoints[idx]);
				} else {
					// ランダムで探索
					touchType = (int)AbstractManager<WavEnemyManager>.GetInstance().ConvertWeakPointPosToStageEnemyCollider(AbstractManager<WavEnemyManager>.GetInstance().MakeWeakPoint(targetEnemy));
				}
				break;
			case MonsterSize.Maximum:
				if (tryCount < 0) {
					// 弱点リストで順番に探索
					int idx = UnityEngine.Random.Range(0, targetEnemy.weakPoints.Count);
					touchType = (int)AbstractManager<WavEnemyManager>.GetInstance().ConvertWeakPointPosToStageEnemyCollider(targetEnemy.weakPoints[idx]);
				} else {
					// ランダムで探索
					touchType = (int)AbstractManager<WavEnemyManager>.GetInstance().ConvertWeakPointPosToStageEnemyCollider(AbstractManager<WavEnemyManager>.GetInstance().MakeWeakPoint(targetEnemy));
				}
				break;
			}

			touchInfo = new AutiplayTouchInfo(touchType, touchId);
			touchList.Clear();
			touchList.Add(touchInfo);

			StageEnemyStatus eStatus = targetEnemy.sStatus;
			// Collider numbers start at 1 while GetPosition is indexed from 0. The vector's y is
			// the line and its x is the lane.
			Vector2 enemyPos = eStatus.GetPosition(touchType - 1);
			li = (int)enemyPos.y;
			la = (int)enemyPos.x;
			destLoc = new MapLocation2(li, la);

			int rainbowAttr = 6;
			int playerAttType = -1;
			// Maps the enemy attribute to the stone attribute to connect and, for 0 to 2, to an
			// attribute to avoid: 0 gives 1 and avoids 2, 1 gives 2 and avoids 0, 2 gives 0 and
			// avoids 1, and 3 and 4 swap with nothing avoided. Any other value keeps destAttr from
			// an earlier pass (-1 at first).
			switch (targetEnemy.attr) {
			case 0:
				destAttr = 1; playerAttType = 2;
				break;
			case 1:
				destAttr = 2; playerAttType = 0;
				break;
			case 2:
				destAttr = 0; playerAttType = 1;
				break;

			case 3:
				destAttr = 4; break;
			case 4:
				destAttr = 3; break;
			}

			// The policies are tried in order until one finds a stone. For example, 3 skips
			// Rainbow and Attribute and goes straight to random picks.
			EnemyConnectPolicy[] policyArray;
			switch (lastConnectPolicy) {
			case 1:
			default:
				policyArray = new EnemyConnectPolicy[]{
					EnemyConnectPolicy.Rainbow,
					EnemyConnectPolicy.Attribute,
					EnemyConnectPolicy.RandomExcludeAttribute,
					EnemyConnectPolicy.Random,
				};
				break;
			case 2:
				policyArray = new EnemyConnectPolicy[]{
					EnemyConnectPolicy.Attribute,
					EnemyConnectPolicy.RandomExcludeAttribute,
					EnemyConnectPolicy.Random,
				};
				break;
			case 3:
				policyArray = new EnemyConnectPolicy[]{
					EnemyConnectPolicy.RandomExcludeAttribute,
					EnemyConnectPolicy.Random,
				};
				break;
			case 4:
				policyArray = new EnemyConnectPolicy[]{
					EnemyConnectPolicy.Random,
				};
				break;

			case 5:
				policyArray = new EnemyConnectPolicy[]{
					EnemyConnectPolicy.AttributeExcludeRainbow,
				};
				break;
			}

			touchInfo = null;
			for (int connectPolicyIdx = 0; connectPolicyIdx < policyArray.Length; connectPolicyIdx++) {
				EnemyConnectPolicy policy = policyArray[connectPolicyIdx];
				switch (policy) {
				case EnemyConnectPolicy.Rainbow:
					touchInfo = SelectLastStoneFor(touchList, destLoc, rainbowAttr, 0);
					break;
				case EnemyConnectPolicy.Attribute:
					touchInfo = SelectLastStoneFor(touchList, destLoc, destAttr, 0);
					break;
				case EnemyConnectPolicy.AttributeExcludeRainbow:
					touchInfo = SelectLastStoneFor(touchList, destLoc, destAttr, 0);
					break;
				case EnemyConnectPolicy.RandomExcludeAttribute:
					// When playerAttType is -1 (enemy attribute 3 or 4), this acts like Random.
					touchInfo = SelectLastStoneFor(touchList, destLoc, -1, 0, playerAttType);
					break;
				case EnemyConnectPolicy.Random:
					touchInfo = SelectLastStoneFor(touchList, destLoc, -1, 0);
					break;
				}
				if (touchInfo != null) {
					break;
				}
			}

			if (touchInfo != null) {
				touchList.Insert(0, touchInfo);
				retryFlag = false;
			} else {
				// A failed attempt either spends one more try on the same enemy or, once the
				// budget is used up, drops that enemy and clears the list so that the next pass
				// selects a new target. touchList[0] is still the enemy touch, since nothing is
				// inserted on failure.
				if (tryCount < tryCountL) {
					tryCount++;
				} else {
					// このターン内ではダメージを与えられないので、次の敵にする
					int enemyId = touchList[0].TouchID;
					checkEnemyList.RemoveAll((e) => e.sStatus.EnemyID == enemyId);
					touchList.Clear();
					targetEnemy = null;
				}
				retryFlag = true;
			}

			// 全ての敵を調べ尽くしたら
			if (checkEnemyList.Count == 0) {
				break;
			}
		}

		bool noFillFlag = false;
		if (touchInfo == null) {
			noFillFlag = true;
		}
		// Extends the chain backwards. Each new front stone must match the current front stone's
		// attribute, and its type too when that attribute is 5. SelectLastStoneFor rejects stones
		// already in the list, so each stone joins at most once and the loop ends.
		while (!noFillFlag) {
			int dropID = touchInfo.TouchID;

			StageDropsObject dropObj = AbstractManager<StageDropManager>.GetInstance().GetDropStatus(dropID);
			Vector2 pos = AbstractManager<StageDropManager>.GetInstance().GetDropPosition(dropID);

			destAttr = AbstractManager<StagePlayerManager>.GetInstance().ConvertDropColorToAttribute(dropObj.thisColor, -1);
			destAttType = (int)dropObj.crntType;

			li = (int)pos.y;
			la = (int)pos.x;
			destLoc = new MapLocation2(li, la);

			touchInfo = SelectLastStoneFor(touchList, destLoc, destAttr, destAttType);
			if (touchInfo != null) {
				touchList.Insert(0, touchInfo);
			} else {
				noFillFlag = true;
			}
		}

		return touchList;
	}

	/// <summary>
	/// Builds a chain ending at the stone on the given line and lane, using the same backward loop
	/// as the enemy planner. An empty cell gives an empty list.
	/// </summary>
	public List<AutiplayTouchInfo> ThinkAutoplayTouchsForSimple(int stoneLi, int stoneLa) {
		List<AutiplayTouchInfo> touchList = new List<AutiplayTouchInfo>();
		AutiplayTouchInfo touchInfo = null;

		int touchType, touchId, li, la;
		MapLocation2 destLoc;
		int destAttr = -1;
		int destAttType = 0;

		li = stoneLi;
		la = stoneLa;
		int stoneId = StageDropManager.GetInstance().FindStone(li, la);
		if (stoneId != -1) {
			touchType = 0;
			touchId = stoneId;
			touchInfo = new AutiplayTouchInfo(touchType, touchId);
			touchList.Add(touchInfo);
		}

		bool noFillFlag = false;
		if (touchInfo == null) {
			noFillFlag = true;
		}
		while (!noFillFlag) {
			int dropID = touchInfo.TouchID;

			StageDropsObject dropObj = AbstractManager<StageDropManager>.GetInstance().GetDropStatus(dropID);
			Vector2 pos = AbstractManager<StageDropManager>.GetInstance().GetDropPosition(dropID);

			destAttr = AbstractManager<StagePlayerManager>.GetInstance().ConvertDropColorToAttribute(dropObj.thisColor, -1);
			destAttType = (int)dropObj.crntType;

			li = (int)pos.y;
			la = (int)pos.x;
			destLoc = new MapLocation2(li, la);

			touchInfo = SelectLastStoneFor(touchList, destLoc, destAttr, destAttType);
			if (touchInfo != null) {
				touchList.Insert(0, touchInfo);
			} else {
				noFillFlag = true;
			}
		}

		return touchList;
	}

	/// <summary>
	/// Keeps the enemies with the lowest HP, then among those the ones with the fewest
	/// actionTurnLeft, then one at random, stopping once one is left. Example: HP 30, 10, 10 with
	/// turns 2, 3, 1 keeps the two at 10 HP, then the one with 1 turn.
	/// </summary>
	private EnemyStatus SelectOneEnemy(List<EnemyStatus> enemyList) {
		EnemyStatus enemy = null;

		EnemySelectFilter[] policyArray = new EnemySelectFilter[]{
			EnemySelectFilter.HpSmall,
			EnemySelectFilter.ATLSmall,
			EnemySelectFilter.Random1,
		};
		enemyList = SelectEnemiesByFilters(enemyList, policyArray);
		int enemySelectPolicy = 0;
		enemy = enemyList[enemySelectPolicy];

		return enemy;
	}

	/// <summary>
	/// The list must be non-empty, because the HP and turn filters read element 0.
	/// </summary>
	private List<EnemyStatus> SelectEnemiesByFilters(List<EnemyStatus> enemyList, EnemySelectFilter[] filters, int attr = -1) {
		for (int fi = 0; fi < filters.Length; fi++) {
			EnemySelectFilter filter = filters[fi];
			enemyList = SelectEnemiesByFilters(enemyList, filter, attr);
			if (enemyList.Count == 1) {
				break;
			}
		}
		return enemyList;
	}
	private List<EnemyStatus> SelectEnemiesByFilters(List<EnemyStatus> enemyList, EnemySelectFilter filter, int attr) {
		List<EnemyStatus> candList = new List<EnemyStatus>();

		switch (filter) {
		case EnemySelectFilter.HpSmall:
			// Sorts the caller's list in place, which reorders checkEnemyList. The ascending order
			// puts the minimum at index 0, and every enemy tying it is kept.
			enemyList.Sort((e1, e2) => e1.GetHP() - e2.GetHP());
			int selectedEnemyOfHPSmall = 0;
			int minHP = enemyList[selectedEnemyOfHPSmall].GetHP();
			for (int i = 0; i < enemyList.Count; i++) {
				if (enemyList[i].GetHP() == minHP) {
					candList.Add(enemyList[i]);
				}
			}
			break;
		case EnemySelectFilter.ATLSmall:
			enemyList.Sort((e1, e2) => e1.actionTurnLeft - e2.actionTurnLeft);
			selectedEnemyOfHPSmall = 0;
			int minATL = enemyList[selectedEnemyOfHPSmall].actionTurnLeft;
			for (int i = 0; i < enemyList.Count; i++) {
				if (enemyList[i].actionTurnLeft == minATL) {
					candList.Add(enemyList[i]);
				}
			}
			break;
		case EnemySelectFilter.Attribute:
			int targetAttr = attr;
			for (int i = 0; i < enemyList.Count; i++) {
				if (enemyList[i].attr == targetAttr) {
					candList.Add(enemyList[i]);
				}
			}
			break;
		case EnemySelectFilter.Random1:
			int idx = UnityEngine.Random.Range(0, enemyList.Count);
			candList.Add(enemyList[idx]);
			break;
		}

		// エラーが出た時の保険として
		if (candList.Count == 0) {
			// When nothing matches, such as an Attribute filter with no enemy of that attribute or
			// a filter with no case, the input passes through unchanged.
			candList = enemyList;
		}

		return candList;
	}

	/// <summary>
	/// Returns a touch for a random stone next to targetLoc that passes the filters, or null. An
	/// attr of -1 accepts any attribute; otherwise ConvertDropColorToAttribute(color, attr) must
	/// equal attr, and for attr 5 crntType must equal stoneType. Stones matching excludeAttr and
	/// stones already in touchList are rejected.
	/// </summary>
	private AutiplayTouchInfo SelectLastStoneFor(List<AutiplayTouchInfo> touchList, MapLocation2 targetLoc, int attr, int stoneType, int excludeAttr = -1) {
		AutiplayTouchInfo touchInfo = null;
		MapLocation2[] srcLocArray = null;
		bool[] removedSrcLoc = null;
		int offsetDirIdx = 0;

		// Slots 1 to 6 hold the six hex neighbours and slot 0 is unused, so the slots match
		// Random.Range(1, 7). The offsets depend on the line level of the target's line.
		srcLocArray = new MapLocation2[7];
		removedSrcLoc = new bool[7];
		int touchType, touchId;
		int sLoc, dLoc;
		int lineLevel = DropFactory.GetInstance().CheckHEXLineLevel(targetLoc.Li);

		// targetLocを取り囲む6マスを選出
		for (int lOfst = 1; lOfst < 7; lOfst++) {
			removedSrcLoc[lOfst] = false;
			srcLocArray[lOfst] = new MapLocation2(-1, -1);
			srcLocArray[lOfst].Li = targetLoc.Li + AbstractManager<WavEnemyManager>.GetInstance().HexAroundLPos[lineLevel, lOfst].dy;
			srcLocArray[lOfst].La = targetLoc.La + AbstractManager<WavEnemyManager>.GetInstance().HexAroundLPos[lineLevel, lOfst].dx;
		}

		int stoneId = -1;
		// There are six attempts over six directions, and each failed attempt marks exactly the
		// direction it drew. The do-while therefore always has an unmarked direction left, and the
		// attempts visit the directions in random order, each at most once.
		for (int retry = 1; retry < 7; retry++) {
			// 周囲からランダムに選ぶ
			do {
				offsetDirIdx = UnityEngine.Random.Range(1, 7);
			} while (removedSrcLoc[offsetDirIdx]);
			dLoc = srcLocArray[offsetDirIdx].Li;
			sLoc = srcLocArray[offsetDirIdx].La;

			MapLocation2 loc = new MapLocation2(dLoc, sLoc);
			// 命中エリア？
			if (AbstractManager<WavEnemyManager>.GetInstance().CheckDestLocationInMap(loc, MonsterSizeDefine.MonsterSize.Normal)) {
				stoneId = AbstractManager<StageDropManager>.GetInstance().FindStone(dLoc, sLoc);

				// ストーンが存在する場合
				if (stoneId != -1) {
					StageDropsObject dropsObject = AbstractManager<StageDropManager>.GetInstance().GetDropStatus(stoneId);
					if (attr != -1) {
						if (AbstractManager<StagePlayerManager>.GetInstance().ConvertDropColorToAttribute(dropsObject.thisColor, attr) != attr) {
							// 取りたい属性が違う場合は除外する
							removedSrcLoc[offsetDirIdx] = true;
						} else if (attr == 5) {
							if ((int)dropsObject.crntType != stoneType) {
								// 取りたい形状が違う場合除外する
								removedSrcLoc[offsetDirIdx] = true;
							}
						}
					}

					// 取りたくない属性だったのか
					if (excludeAttr != -1 && AbstractManager<StagePlayerManager>.GetInstance().ConvertDropColorToAttribute(dropsObject.thisColor, -1) == excludeAttr) {
						removedSrcLoc[offsetDirIdx] = true;
					}

					// すでに取っていたのか
					if (!removedSrcLoc[offsetDirIdx] && touchList.Exists((x) => x.TouchType == 0 && x.TouchID == stoneId)) {
						removedSrcLoc[offsetDirIdx] = true;
					}
				} else {
					removedSrcLoc[offsetDirIdx] = true;
				}
			} else {
				removedSrcLoc[offsetDirIdx] = true;
			}
			if (!removedSrcLoc[offsetDirIdx]) {
				// シャッフルしたのを使う
				break;
			} else {
				// After the sixth rejection, this reset makes the method return null rather than
				// the last rejected stone.
				stoneId = -1;
			}
		}
		if (stoneId != -1) {
			touchType = 0;
			touchId = stoneId;
			touchInfo = new AutiplayTouchInfo(touchType, touchId);
		}

		return touchInfo;
	}
};
