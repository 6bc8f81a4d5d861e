/*
 * Runs the player's touch-and-attack turn on a hex board of drops and enemies. ButtonDown,
 * subscribed in Awake, checks each touched cell with CheckTouch and grows or shrinks the shared
 * TouchList. PlayerPhaseCoroutine polls the mouse or the autoplay AI every frame and, when a touch
 * ends with two or more entries, hands the chain to StartAttackAnimation. That coroutine copies
 * the chain, erases dying enemies, makes the monster jump along the path, moves drops cell by
 * cell, applies damage on arrival, flies drops and fallen enemies to BikuAnchor and, unless a boss
 * fell, restarts drop refill. FeverCheck detects fever starts and ends by comparing a cached flag,
 * and hit stops and slow motion set Time.timeScale, which WaitFrame callbacks later restore.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public partial class StageAttackController : MonoBehaviour
{
	/// <summary>
	/// Gate checked first in ButtonDown: while it is false every touch event is ignored.
	/// PlayerPhaseCoroutine sets it only after the previous finger is lifted and drops have
	/// settled. It is cleared around a fever end and again when the phase finishes, so TouchList
	/// cannot change between phases.
	/// </summary>
	private bool ButtonAddUpdate;															//ボタン追加の更新
	/// <summary>
	/// Ordered chain of touched cells, index 0 being the first touch. CheckTouch inspects its last
	/// and second-to-last entries, LineLender draws it, and StartAttackAnimation consumes it,
	/// clearing it only after the after-attack skills have completed.
	/// </summary>
	private List<TouchColliderInfo> TouchList;												//タッチ情報(ドロップまたはエネミー)

    /// <summary>
    /// Copy of TouchList taken when an attack starts, built with the TouchColliderInfo copy
    /// constructor. MoveStoneChenge swaps and repositions its entries while the animation runs, and
    /// the move and fishing loops index it by touch number, so TouchList itself keeps the original
    /// order.
    /// </summary>
    private List<TouchColliderInfo> AttackTouchList;										//アタックなったときのタッチリスト（何個消したか取ってる）
	
	//攻撃エフェクトの予行線レンダー
	public LineRenderer Lender;
	
	/// <summary>
	/// Set by ButtonDown whenever the chain changes; PlayerPhaseCoroutine consumes it once per
	/// change to recompute lit drops and the monster attack mode, instead of doing that work every
	/// frame.
	/// </summary>
	private bool TouchUpdated;																//タッチの更新
	/// <summary>
	/// Edge flag between the held and released states. It is true while a chain is held, so the
	/// first released frame runs the reset block exactly once, and the first held frame after a
	/// release switches the player to the set animation.
	/// </summary>
	private bool UpdateFirst;																//更新前
	/// <summary>
	/// Draws the path line; LineLender resets and refills it from TouchList, and
	/// StartAttackAnimation resets it before the jump.
	/// </summary>
	public StageLineController Li_Controller;												//ラインの管理クラス
	/// <summary>
	/// Source of the stage's normal drop colours, used to restore them when a fever of kind 1, 4 or
	/// 5 ends.
	/// </summary>
	private QuestInfo PlayStageInfo;														//プレイステージの情報
	/// <summary>
	/// Gives enemy status objects by ID for positions, highlights, needles and the fishing flights.
	/// </summary>
	private StageEnemyController En_Controller;												//敵制御クラス
	private StageMonsterController Mo_Controller;											//モンスター制御
	/// <summary>
	/// End point of every fishing flight; FishingObjCoroutine, FishingEnemyObjCoroutine and the
	/// boss flight read its position, so SetBikuAnchor must run before any attack.
	/// </summary>
	private GameObject BikuAnchor;															//ビクアンカーオブジェクト
	/// <summary>
	/// True from the start of an attack or of the gimmick fishing animation until its completion
	/// callback; ButtonDown refuses all input while it is set.
	/// </summary>
	private bool AttackAnimationFlg;														//攻撃アニメフラグ

	/// <summary>
	/// When false, StartAttackAnimation skips the colour count, so no rainbow drop can appear.
	/// Fever kinds 1, 2, 4 and 5 clear it while the fever lasts and set it again when it ends.
	/// </summary>
	private bool RainbowDropPopFlg;															//虹変化フラグ
	/// <summary>
	/// Last fever state seen by FeverCheck. Comparing it with NewGameManager.Fever is what detects
	/// a start or an end, so it changes only inside FeverCheck; IsInFeverSkill2 and IsInFeverSkill3
	/// read this cached value.
	/// </summary>
	private bool Fever;																		//フィーバーフラグ

	/// <summary>
	/// 味方のターンフェイズ更新（雛形のみ）
	/// </summary>
	private bool PlayerPhaseUpdate = true;

	// =====================================
	// オートプレイ関連
	// =====================================
	private	bool	bAutoplay;						// trueの場合はオートプレイモード
	/// <summary>
	/// While true the autoplay branch neither thinks nor presses and reports the finger as lifted,
	/// so a held chain would be resolved as released.
	/// </summary>
	private bool	bAutoplayPause;					// trueの場合はオートプレイは一時停止中
	/// <summary>
	/// Created by AutoplayOn and set to null by AutoplayOff; PlayerPhaseCoroutine calls it only
	/// while bAutoplay is true.
	/// </summary>
	private StageAttackController_Autoplay	m_AutoplayAI;

	// =====================================
	// TIMEボーナス表示
	// =====================================
	private bool	bTimeBonusStarted;				// trueの場合はタッチしてパズル状態表示中
	/// <summary>
	/// Milliseconds since local midnight from GetCurrentMilliSecTime, stamped when the chain first
	/// reaches two entries.
	/// </summary>
	private int 	nTimeBonusStartTime;			// タッチを開始したタイミングの時間(ミリ秒)
	/// <summary>
	/// Stamped when a chain of two or more entries is released; set to 0 instead when the chain had
	/// been backtracked to a single cell before release.
	/// </summary>
	private int		nTimeBonusEndTime;				// タッチを終了したタイミングの時間(ミリ秒)

	// ======================================
	// 攻撃後コルーチン中断用
	// ======================================
	private bool AttackCoroutineUpdate;
	/// <summary>
	/// アタックコルーチン中止フラグを立てます
	/// </summary>
	/// <param name="Flg">If set to <c>true</c> flg.</param>
	public void SetAttackCoroutineUpdate(bool Flg)
	{
		// While false, PlayerPhaseCoroutine stalls at the top of its loop, so no touch handling,
		// fever check, retire check or end-of-phase test runs until it is set back to true.
		AttackCoroutineUpdate = Flg;
	}

	// ======================================
	// Backフィーバー関連
	// ======================================
	private int nFeverSkill3Count;

	// ストーン属性変化時のコルーチン
	private List<Coroutine> MoveStoneChengeCoroutine;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake()
	{
		AttackAnimationFlg = false;
		TouchUpdated = false;
		UpdateFirst = true;
		// Every board press arrives through this event with a type and an ID; type 0 is a drop and
		// 1 to 7 an enemy, as TypeCheckEnemy defines. Autoplay calls ButtonDown directly with the
		// same arguments.
		AbstractManager<ButtonManager>.GetInstance().ButtonDown += ButtonDown;
		TouchList = new List<TouchColliderInfo>();
		Fever = false;
		// Rainbow drops may appear by default; only fever skills turn this off.
		RainbowDropPopFlg = true;
		bAutoplay = false;
		bAutoplayPause = false;
		m_AutoplayAI = null;
		bTimeBonusStarted = false;

		// Starts true so the first player phase is not held in the stall loop of
		// PlayerPhaseCoroutine.
		AttackCoroutineUpdate = true;
	}

	/// <summary>
	/// When false, PlayerPhaseCoroutine still runs its exit checks but forces AttackLineUpdate off,
	/// so touches collect without ever being resolved into an attack.
	/// </summary>
	public void SetPlayerPhaseUpdateFlg(bool update)
	{
		PlayerPhaseUpdate = update;
	}

	// ======================================
	// 味方のターンフェイズ（雛形）
	// ======================================
	public void StartPlayerPhase(HandlerINT Finish)
	{
		//フィーバースキル発動中のタッチ状況を確認
		StartFeverSkill3Touch();

		// StartFeverSkill3Touch above reloads nFeverSkill3Count at the start of each turn, so
		// every turn under a kind 3 fever gets the full allowance of mismatched joins again.
		AbstractManager<StagePlayerManager>.GetInstance().PlayerPhaseStart();

		// Reset so the first released frame of the new phase runs the idle reset block in
		// PlayerPhaseCoroutine.
		UpdateFirst = true;

		AbstractManager<NewGameManager>.GetInstance().PlayerTurnPhase = true;

		//プレイヤー進行時の攻撃線はモンスターキャラの画像になる
		AbstractManager<EffectPlayerMonsterManager>.GetInstance().SetEndPosition(AbstractManager<StagePlayerMonsterManager>.GetInstance().GetAttackUnit().AttackObject.transform.position);
		
		//味方フェイズ処理開始
		StartCoroutine(PlayerPhaseCoroutine(delegate(int a)
		{
			// Runs when PlayerPhaseCoroutine reports its result code. Buttons are disabled first
			// so nothing can touch TouchList between phases, then FeverCheck picks up a fever that
			// started or ended during the attack, and the code is passed on unchanged.
			AbstractManager<NewGameManager>.GetInstance().PlayerTurnPhase = false;
			
			ButtonAddUpdate = false;
			
			FeverCheck();
			
			//モンスターの味方ターン行動が終了
			Finish.Invoke(a);
		}));
	}
	
	/// <summary>
	/// ビクアンカーオブジェクトをセット
	/// </summary>
	/// <param name="Anchor">Anchor.</param>
	public void SetBikuAnchor(GameObject Anchor)
	{
		BikuAnchor = Anchor;
	}
	
	/// <summary>
	/// ゲームに必要なクラスをセット
	/// </summary>
	/// <param name="controller">Controller.</param>
	/// <param name="m_Controller">M_ controller.</param>
	public void SetController(StageEnemyController controller,StageMonsterController m_Controller)
	{
		// Both controllers are used without null checks by the touch and attack code, so they must
		// be set before the first phase.
		En_Controller = controller;
		Mo_Controller = m_Controller;
	}
	
	/// <summary>
	/// アタックコントローラーに、ステージ情報をセットしてもらいます
	/// </summary>
	/// <param name="PlayStageInfo">Play stage info.</param>
	public void SetStageInfo(QuestInfo PlayStageInfo)
	{
		// Its stone flags restore the normal drop colours when a fever ends, so it must be set
		// before any fever can finish.
		this.PlayStageInfo = PlayStageInfo;
	}

	//フィーバースキル発動時のドロップの種類を指定する
	public void ConfigureDropsGenerationForFeverSkill(int fspAttr)
	{
		bool bFireStone = false;
		bool bWaterStone = false;
		bool bWoodStone = false;
		bool bLightStone = false;
		bool bDarkStone = false;
		bool bRainbowStone = false;
		
		// Maps the fever attribute to exactly one enabled colour, for example 3 enables only wood
		// and 7 only rainbow. Case 6 and any value outside 1 to 7 leave every flag false, and that
		// all-false set is still passed to SetDropColor.
		switch (fspAttr) {
		case 1://火
			bFireStone = true;
			break;
		case 2://水
			bWaterStone = true;
			break;
		case 3://木
			bWoodStone = true;
			break;
		case 4://光
			bLightStone = true;
			break;
		case 5://闇
			bDarkStone = true;
			break;
		case 6://無
			break;
		case 7://虹
			bRainbowStone = true;
			break;
		}
		
		AbstractManager<StageDropManager>.GetInstance().SetDropColor(bFireStone, bWaterStone, bWoodStone, bLightStone, bDarkStone, bRainbowStone);		
	}

	/// <summary>
	/// フィーバー中かどうかのチェック
	/// </summary>
	/// <returns><c>true</c>, if fever ended, <c>false</c> otherwise.</returns>
	private bool FeverCheck(){
		// Returns true only on the frame a fever of kind 1 to 5 ends; a fever start, no change or
		// another kind returns false. PlayerPhaseCoroutine closes the phase on that true.
		bool FeverInFlg = false;
		// Acts only on a transition, so repeated calls while the state is unchanged do nothing and
		// cost only the comparison.
		if(Fever != AbstractManager<NewGameManager>.GetInstance().Fever){
			Fever = AbstractManager<NewGameManager>.GetInstance().Fever;
			PlayerFeverSkillParam feverSkillInfo;
			// The same skill record decides both what a start sets up and what an end undoes, so
			// kind_id selects the branch for both directions.
			feverSkillInfo = AbstractManager<PlayerFeverSkillManager>.GetInstance().GetCurrentFeverSkillInfo();				

			switch (feverSkillInfo.kind_id) {
			case 1://ドロップ変更
				if(Fever){
					// フィーバー時間を減らしはじめる
					AbstractManager<StagePlayerManager>.GetInstance().SetFeverTime(feverSkillInfo.args[0]);
					int fspAttr = feverSkillInfo.args[1];	//フィーバー対象属性
					ConfigureDropsGenerationForFeverSkill(fspAttr);
					
					//ドロップの降下を無効にする
					AbstractManager<NewGameManager>.GetInstance().DOWNDROP = false;
					//虹ドロップを出さないフラグ
					RainbowDropPopFlg = false;
				} else {
					//タッチを初期化する
					TouchList.Clear();
					// Clearing the chain and redrawing leaves no half-built path across the rule
					// change; LineLender with an empty list just removes the drawn line.
					LineLender();

					// Restores the stage's own colour set with rainbow off; rainbow drops come
					// back only through the five-of-a-colour rule, which RainbowDropPopFlg
					// re-enables below.
					AbstractManager<StageDropManager>.GetInstance().SetDropColor(PlayStageInfo.FireStone, PlayStageInfo.WaterStone, PlayStageInfo.WoodStone, PlayStageInfo.LightStone, PlayStageInfo.DarkStone, false);

					//ドロップの降下を許可する
					AbstractManager<NewGameManager>.GetInstance().DOWNDROP = true;
					//虹ドロップに戻すフラグ
					RainbowDropPopFlg = true;

					FeverInFlg = true;
				}
				break;
			// Kind 2 keeps the normal colours and only stops drops from falling; its neighbour
			// recolouring runs inside StartAttackAnimation through IsInFeverSkill2.
			case 2://フィーバー中はドロップ降下無効
				if(Fever){
					// フィーバー時間を減らしはじめる
					AbstractManager<StagePlayerManager>.GetInstance().SetFeverTime(feverSkillInfo.args[0]);
					//ドロップの降下を無効にする
					AbstractManager<NewGameManager>.GetInstance().DOWNDROP = false;
					//虹ドロップを出さないフラグ
					RainbowDropPopFlg = false;
				} else {
					//タッチを初期化する
					TouchList.Clear();
					LineLender();

					//ドロップの降下を許可する
					AbstractManager<NewGameManager>.GetInstance().DOWNDROP = true;
					//虹ドロップに戻すフラグ
					RainbowDropPopFlg = true;

					FeverInFlg = true;
				}
				break;
			case 3://2ドロップ以上ガード
				// Kind 3 does not change colours. StartFeverSkill3Touch loads the mismatch
				// allowance, and while it is positive CheckTouch treats every normal drop as
				// rainbow.
				if(Fever){
					// フィーバー時間を減らしはじめる
					AbstractManager<StagePlayerManager>.GetInstance().SetFeverTime(feverSkillInfo.args[0]);
					//2ドロップ以上消して攻撃出来る
					StartFeverSkill3Touch();
				} else {
					//タッチを初期化する
					TouchList.Clear();
					LineLender();

					// Zeroes the allowance so IsEnableFeverSkill3Touch stops treating drops as
					// rainbow once the fever is over.
					FinalFeverSkill3();

					FeverInFlg = true;
				}
				break;
			case 4://エディ魔方陣
				if(Fever){
					// フィーバー時間を減らしはじめる
					AbstractManager<StagePlayerManager>.GetInstance().SetFeverTime(feverSkillInfo.args[0]);
					//エディ魔方陣
					StagePlayerMonsterManager.MonsterStatus mainParam = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetAttackUnit();
					// The attack unit's attr shifted by one is fed to the same switch, so attr 0
					// enables only fire and attr 4 only dark.
					int changeAttr = mainParam.mainParam.attr + 1;
					
					ConfigureDropsGenerationForFeverSkill(changeAttr);
					
					//ドロップの降下を無効にする
					AbstractManager<NewGameManager>.GetInstance().DOWNDROP = false;
					//虹ドロップを出さないフラグ
					RainbowDropPopFlg = false;						
				} else {
					//タッチを初期化する
					TouchList.Clear();
					LineLender();

					AbstractManager<StageDropManager>.GetInstance().SetDropColor(PlayStageInfo.FireStone, PlayStageInfo.WaterStone, PlayStageInfo.WoodStone, PlayStageInfo.LightStone, PlayStageInfo.DarkStone, false);

					//ドロップの降下を許可する
					AbstractManager<NewGameManager>.GetInstance().DOWNDROP = true;
					//虹ドロップに戻すフラグ
					RainbowDropPopFlg = true;

					FeverInFlg = true;
				}
				break;
			case 5://任意のドロップを2つ固定で出現
				// Unlike kinds 1 and 4, kind 5 leaves DOWNDROP untouched, so drops keep falling
				// during this fever.
				if(Fever){
					// フィーバー時間を減らしはじめる
					AbstractManager<StagePlayerManager>.GetInstance().SetFeverTime(feverSkillInfo.args[0]);
					int fspAttr = feverSkillInfo.args[1];	//フィーバー対象属性
					ConfigureDropsGenerationForFeverSkill(fspAttr);
					//虹ドロップを出さないフラグ
					RainbowDropPopFlg = false;
				} else {
					//タッチを初期化する
					TouchList.Clear();
					LineLender();

					AbstractManager<StageDropManager>.GetInstance().SetDropColor(PlayStageInfo.FireStone, PlayStageInfo.WaterStone, PlayStageInfo.WoodStone, PlayStageInfo.LightStone, PlayStageInfo.DarkStone, false);

					//ドロップの降下を許可する
					AbstractManager<NewGameManager>.GetInstance().DOWNDROP = true;
					//虹ドロップに戻すフラグ
					RainbowDropPopFlg = true;

					FeverInFlg = true;
				}
				break;
			}
		}
		return FeverInFlg;
	}

	private bool IsInFeverSkill2()
	{
		bool bInFeverSkill2 = false;
		// Reads the cached Fever flag, so the answer follows the last FeverCheck rather than the
		// manager's live state.
		if(Fever){
			PlayerFeverSkillParam feverSkillInfo;
			feverSkillInfo = AbstractManager<PlayerFeverSkillManager>.GetInstance().GetCurrentFeverSkillInfo();
			if(feverSkillInfo.kind_id == 2) bInFeverSkill2 = true;
		}
		return bInFeverSkill2;
	}

	/// <summary>
	/// フィーバースキル2の属性変化対象ドロップ情報のリストを作成する
	/// </summary>
	/// <returns>The fever skill2 stone list.</returns>
	/// <param name="touchList">Touch list.</param>
	private List<int> MakeFeverSkill2StoneList(List<TouchColliderInfo> touchList)
	{
		// Collects stone IDs next to any touched cell, each at most once and never one that is
		// itself in the chain. Two adjacent drops give at most eight, because each has six
		// neighbours, one being the other drop and two being shared.
		List<int> changeStoneList = new List<int>();
		
		for(int i = 0; i < touchList.Count; i++){
			TouchColliderInfo colliderInfo = touchList[i];
			// ドロップの周囲を探索して、有効なドロップがあれば追加する
			for(int n = 1; n < 7; ++n){
				// The offset row is chosen by CheckHEXLineLevel of the touched line; columns 1 to
				// 6 give the neighbour offsets, and column 0 is not used here.
				int lineLevel = AbstractManager<DropFactory>.GetInstance().CheckHEXLineLevel(colliderInfo.Line);
				int aroundLine = colliderInfo.Line + AbstractManager<WavEnemyManager>.GetInstance().HexAroundLPos[lineLevel, n].dy;
				int aroundLane = colliderInfo.Lane + AbstractManager<WavEnemyManager>.GetInstance().HexAroundLPos[lineLevel, n].dx;
				WavEnemyManager.MapLocation2 mapLoc = new WavEnemyManager.MapLocation2(aroundLine, aroundLane);
				// Neighbour cells off the map are skipped before FindStone is asked.
				if(AbstractManager<WavEnemyManager>.GetInstance().CheckDestLocationInMap(mapLoc, MonsterSizeDefine.MonsterSize.Normal)){
					// 周囲の座標にある場所を取得する
					int stoneId = AbstractManager<StageDropManager>.GetInstance().FindStone(aroundLine, aroundLane);
					// FindStone gives -1 when no stone occupies that cell.
					if(stoneId != -1){
						// すでにタッチ済みのドロップの場合は除外する
						if(touchList.Exists(e => (e.TouchID == stoneId))) continue;
						// すでにリストに追加済みの場合は除外する
						if(changeStoneList.Contains(stoneId)) continue;
						// 変化するドロップとしてリストに追加
						changeStoneList.Add(stoneId);
					}
				}
			}
		}
		return changeStoneList;
	}

	private void ExecFeverSkill2Change(List<int> changeStoneList)
	{
		PlayerFeverSkillParam feverSkillInfo = AbstractManager<PlayerFeverSkillManager>.GetInstance().GetCurrentFeverSkillInfo();
		// args[1] is the same 1-based attribute ConfigureDropsGenerationForFeverSkill switches on;
		// subtracting one gives the 0-based attribute passed on, so 3 becomes 2.
		int targetAttr = feverSkillInfo.args[1] - 1;	// 変化先の属性番号なので、-1して、列挙型セットする
		string SkillEffectName = null;	// スキルエフェクト名もなし
		// The result and the completion callback are ignored, so StartAttackAnimation does not
		// wait for the recolouring to finish.
		bool resultExec = AbstractManager<SkillExecutorManager>.GetInstance().ChangeDropAttr_ExecSkill(changeStoneList, targetAttr, SkillEffectName, delegate() {
			return;
		});
	}
	
	/// <summary>
	/// フィーバースキル3かどうか
	/// </summary>
	/// <returns><c>true</c>, if in fever skill3, <c>false</c> otherwise.</returns>
	private bool IsInFeverSkill3()
	{
		bool bInFeverSkill = false;
		if(Fever){
			PlayerFeverSkillParam feverSkillInfo;
			feverSkillInfo = AbstractManager<PlayerFeverSkillManager>.GetInstance().GetCurrentFeverSkillInfo();
			if(feverSkillInfo.kind_id == 3) bInFeverSkill = true;
		}
		return bInFeverSkill;
	}
	
	/// <summary>
	/// フィーバー終了時の処理
	/// </summary>
	private void FinalFeverSkill3()
	{
		nFeverSkill3Count = 0;
	}
	
	/// <summary>
	/// フィーバースキル開始時の処理
	/// </summary>
	private void StartFeverSkill3Touch()
	{
		// The counter is loaded only while a kind 3 fever is active; otherwise the earlier value
		// stays, which FinalFeverSkill3 set to 0 when that fever ended.
		if(Fever){
			PlayerFeverSkillParam feverSkillInfo;
			feverSkillInfo = AbstractManager<PlayerFeverSkillManager>.GetInstance().GetCurrentFeverSkillInfo();
			if(feverSkillInfo.kind_id == 3){
				nFeverSkill3Count = feverSkillInfo.args[1];
			}
		}
	}
	
	/// <summary>
	/// フィーバースキル3のタッチが可能か(一回でもたりないで攻撃しないチェックとかで使用)
	/// </summary>
	/// <returns><c>true</c>, if fever skill3 touch is enabled, <c>false</c> otherwise.</returns>
	private bool IsEnableFeverSkill3Touch()
	{
		bool enableFever = false;
		// A positive count means further mismatched drops may still be joined; at 0 the normal
		// colour rules apply again.
		if(nFeverSkill3Count > 0){
			enableFever = true;
		}
		return enableFever;
	}
	
	/// <summary>
	/// フィーバースキル3でのタッチ
	/// </summary>
	/// <param name="touchList">Touch list.</param>
	/// <param name="pm">The pm.</param>
	private void CheckFeverSkill3Touch(List<TouchColliderInfo> touchList, int pm)
	{
		// Looks only at the last entry and the nearest earlier drop. If the last is a non-rainbow
		// drop whose colour differs from that drop, or both are colourless but of different stone
		// types, pm is added. With a count of 2, joining red after blue adds -1 to give 1;
		// backtracking that pair adds 1 back.
		if(touchList.Count >= 2){
			int lastID = touchList.Count - 1;
			// An enemy at the end never changes the counter.
			if(touchList[lastID].TouchType != 0){
				// 最後尾が敵だったらNG
			} else {
				if(touchList[lastID].Color == DropFactory.DropColor.RainBow){
					// これまでの色にかかわらずタッチ可能
				} else {
					//　以前の色を見る
					int pastID = touchList.Count - 2;
					while(touchList[pastID].TouchType != 0) pastID--;	// 前回取得したドロップまでさかのぼる
					if(touchList[pastID].Color == DropFactory.DropColor.RainBow){
						// これまでの色にかかわらずタッチ可能
					} else if(touchList[pastID].Color == touchList[lastID].Color){
						// （通常）同色はOK
						// 無属性ドロップの場合は、キャラクターによって色が変わっているので注意
						if(touchList[pastID].Color == DropFactory.DropColor.NoColor){
							// 無属性のときは、ドロップタイプもチェックする
							if(touchList[pastID].crntType != touchList[lastID].crntType){
								nFeverSkill3Count += pm;
							} else {
								// 同属性は何もしない
							}
						} else {
							// 無属性以外は色で判断
						}
					} else {
						// 異属性はカウントを変える
						nFeverSkill3Count += pm;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// フィーバースキル3のタッチを加算
	/// </summary>
	/// <param name="touchList">Touch list.</param>
	private void AddFeverSkill3Touch(List<TouchColliderInfo> touchList)
	{
		// Called right after a new entry is appended, so the pair checked is the one just formed
		// and each mismatched join spends one.
		CheckFeverSkill3Touch(touchList, -1);
	}
	
	/// <summary>
	/// フィーバースキル3のタッチを減算(同じドロップを減らしたときは加算する、「ガードが減る」のと同じ)
	/// </summary>
	/// <param name="touchList">Touch list.</param>
	private void ReturnFeverSkill3Touch1(List<TouchColliderInfo> touchList)
	{
		// Called from RemoveTouchPoint before each entry is removed, so the pair about to be
		// undone gives back what it spent.
		CheckFeverSkill3Touch(touchList, 1);
	}
	
	/// <summary>
	/// オートプレイを開始する
	/// </summary>
	private void AutoplayOn()
	{
		m_AutoplayAI = new StageAttackController_Autoplay();
		
		bAutoplay = true;
		
		// [注意]スキル使用中にオートプレイを開始された場合、「スキル使用中(コルーチンの待ち)」から突入してしまい、正常に処理されない場合がある
		//	オートプレイON中にスキル処理が動いていないか、チェックを入れておきます
		AbstractManager<StageDropManager>.GetInstance().SetDropTouchFlg(false);
		
		AbstractManager<StagePlayerManager>.GetInstance().AutoplayOn();
		
		// 一時停止ボタンが邪魔なので隠す
		StageGameController gameCntrl = this.GetComponent<StageGameController>();
		// The menu button is hidden here; AutoplayOff does not show it again.
		gameCntrl.IngameMenuHideButton();
	}
	
	/// <summary>
	/// オートプレイを終了する
	/// </summary>
	private void AutoplayOff()
	{
		bAutoplay = false;
		
		AbstractManager<StageDropManager>.GetInstance().SetDropTouchFlg(true);
		
		// PlayerPhaseCoroutine keeps its own autoTouchList and index, so turning autoplay off and
		// on in the middle of a sequence resumes that old list instead of thinking again.
		m_AutoplayAI = null;
		
		AbstractManager<StagePlayerManager>.GetInstance().AutoplayOff();
	}
	
	/// <summary>
	/// オートプレイのオン/オフ
	/// 雛形が完成するまでは、デバッグバーの代わりにタッチから呼び出す
	/// </summary>
	public void AutoplayToggle()
	{
		if(bAutoplay){
			AutoplayOff();
		} else {
			AutoplayOn();
		}
	}
	
	/// <summary>
	/// オートプレイ中かどうか
	/// </summary>
	/// <returns><c>true</c>, if autoplay, <c>false</c> otherwise.</returns>
	public bool IsAutoplay()
	{
		return bAutoplay;
	}
	
	/// <summary>
	/// オートプレイの一時停止(フィーバー発動中など)
	/// </summary>
	/// <param name="pauseOn">If set to <c>true</c> pause on.</param>
	public void AutoplayPause(bool pauseOn)
	{
		// Checked before the thinking loop, so a pause set while the AI is thinking takes effect
		// only after a list of two or more touches has been found.
		bAutoplayPause = pauseOn;
	}
	
	/// <summary>
	/// 現在時刻をミリ秒で取得する
	/// </summary>
	/// <returns>The current milli sec time.</returns>
	private int GetCurrentMilliSecTime()
	{
		int nowTime = 0;
		// Milliseconds since local midnight: 01:02:03.004 gives ((1*60+2)*60+3)*1000+4 =
		// 3,723,004.
		nowTime = (((DateTime.Now.Hour*60 + DateTime.Now.Minute)*60 + DateTime.Now.Second)*1000 + DateTime.Now.Millisecond);
		return nowTime;
	}
	
	/// <summary>
	/// パズルの実行にかかった時間を取得する
	/// </summary>
	/// <returns>The time bonus elapsed time.</returns>
	public int GetTimeBonusElapsedTimeMilliSec()
	{
		// The initial -1 is always overwritten. While a chain is held the time runs up to now;
		// afterwards it is end minus start, so a start of 3,723,004 and an end of 3,725,504 give
		// 2,500 ms.
		int elapsedTime = -1;
		if(bTimeBonusStarted){
			// タッチ中なら現在の時間と比較
			elapsedTime = GetCurrentMilliSecTime()-nTimeBonusStartTime;
		} else {
			// タッチしていない場合はタッチしていた時間を取得
			elapsedTime = nTimeBonusEndTime-nTimeBonusStartTime;
		}
		return elapsedTime;
	}


	/// <summary>
	/// プレイヤーフェイズ攻撃スタート
	/// </summary>
	private void StartPlayerTouch()
	{
		AbstractManager<StagePlayerManager>.GetInstance().StartPlayerTouch();
	}
	/// <summary>
	/// タイムボーナス開始
	/// </summary>
	private void StartTimeBonusTouch()
	{
		AbstractManager<StagePlayerManager>.GetInstance().StartTimeBonusTouch();
	}
	/// <summary>
	/// タイムボーナス終了
	/// </summary>
	private void EndTimeBonusTouch()
	{
		AbstractManager<StagePlayerManager>.GetInstance().EndTimeBonusTouch();
	}
	/// <summary>
	/// プレイヤーフェイズ攻撃終了
	/// </summary>
	private void EndPlayerTouch(int touchCount)
	{
		AbstractManager<StagePlayerManager>.GetInstance().EndPlayerTouch(touchCount);
	}
	/// <summary>
	/// プレイヤーフェイズ攻撃オブジェクト更新
	/// </summary>
	private void UpdatePlayerTouch(StageAttackController_Autoplay.AutiplayTouchInfo autoTouchInfo)
	{
		// 通常遷移の場合は autoTouchInfo には null が入っている
		Vector3[] posArray = null;
		
		// オートプレイ遷移の場合は autoTouchInfo に値が入っているので、対象座標を配列で送る
		if(autoTouchInfo != null){
			// Autoplay sends a single position, the grid position of the chosen drop or enemy
			// cell; manual play leaves posArray null.
			if(autoTouchInfo.TouchType == 0){
				// 選択しているオブジェクトがドロップ
				StageDropsObject stageDropObj = AbstractManager<StageDropManager>.GetInstance().GetDropStatus(autoTouchInfo.TouchID);
				
				posArray = new Vector3[1];
				posArray[0] = AbstractManager<DropFactory>.GetInstance().GetPosition(stageDropObj.Line, stageDropObj.Lane);
			} else {
				// 選択しているオブジェクトが敵
				StageEnemyStatus enemyStatus = En_Controller.GetEnemyStatus(autoTouchInfo.TouchID);
				
				posArray = new Vector3[1];
				posArray[0] = AbstractManager<DropFactory>.GetInstance().GetPosition(enemyStatus.NowLine, enemyStatus.NowLane);
			}
		}
		
		AbstractManager<StagePlayerManager>.GetInstance().UpdatePlayerTouch(posArray);
	}

	/// <summary>
	/// プレイヤーフェイズコルーチン
	/// </summary>
	/// <returns>The phase coroutine.</returns>
	/// <param name="Finish">Finish.</param>
	private IEnumerator PlayerPhaseCoroutine(HandlerINT Finish)
	{
		// Buttons stay off until the finger from the previous phase is lifted and drop animations
		// end, so a held touch cannot start a chain on drops that are still moving.
		ButtonAddUpdate = false;
		//入力中またはドロップアニメ中は待つ
		while(Input.GetMouseButton(0) || AbstractManager<StageDropManager>.GetInstance().DropAnimationCheck()){
			yield return 0;
		}
		
		ButtonAddUpdate = true;

		// Autoplay state lives across frames: bThinking keeps asking the AI until it returns at
		// least two touches, then ii walks that list with one ButtonDown per frame.
		List<StageAttackController_Autoplay.AutiplayTouchInfo>	autoTouchList = null;
		bool	bThinking = true;
		int		ii=0;
		
		//入力開始
		while(true){
			//下層コルーチン中はタッチできない
			while(AttackCoroutineUpdate == false){
				// Yielding here freezes the whole phase, including the retire, clear and HP checks
				// below.
				yield return 0;
			}
			
			//逃げる終わっている場合は終了
			//当たり判定を取回す問題でこちらで監視
			{
				// Each exit passes a code to Finish and breaks out: 15 on retire, 10 when no
				// enemies remain, 14 when HP is zero or less. Because of this order a retire wins
				// over a clear detected on the same frame.
				StageGameController gameCtrl = this.GetComponent<StageGameController>();
				if(gameCtrl.GamePhaseType == StageGameController.GamePhase.PhaseRetire){
					Finish.Invoke(15);
					break;
				}
			}
			
			//敵処理
			if(AbstractManager<WavEnemyManager>.GetInstance().GetEnemyCount() == 0){
				AbstractManager<StagePlayerMonsterManager>.GetInstance().CheckMonsterAttackMode();
				AbstractManager<StagePlayerMonsterManager>.GetInstance().ActiveEffectOff();
				{
					StageGameController	gameCtrl = this.GetComponent<StageGameController>();
					// SetNotChangeActiveUnit and hiding the menu button happen only on the
					// all-enemies-gone exit.
					gameCtrl.SetNotChangeActiveUnit();
					
					gameCtrl.IngameMenuHideButton();
				}
				Finish.Invoke(10);
				break;
			}

			//HPなし
			if(AbstractManager<StagePlayerManager>.GetInstance().GetHP() <= 0){
				AbstractManager<StagePlayerMonsterManager>.GetInstance().CheckMonsterAttackMode();
				AbstractManager<StagePlayerMonsterManager>.GetInstance().ActiveEffectOff();
				{
					StageGameController	gameCtrl = this.GetComponent<StageGameController>();
					gameCtrl.IngameMenuHideButton();
				}
				Finish.Invoke(14);
				break;
			}

			// ===========================================================
			// オートプレイによるタッチ入力情報の取得
			// ===========================================================
			StageAttackController_Autoplay.AutiplayTouchInfo	autoTouchInfo = null;
			bool	bNotTouched = false;
			if(bAutoplay){//オートプレイ
				if(!bAutoplayPause){
					// Each thinking attempt costs one frame; with fewer than two touches the AI is
					// asked again next frame.
					while(bThinking){
						autoTouchList = m_AutoplayAI.ThinkAutoplayTouchs();
						if(autoTouchList.Count >= 2) {
							// Setting ii to -1 inserts one released frame before the first AI
							// touch; if TouchList still holds entries, that frame handles them
							// like a lifted finger.
							ii = -1;	// 一旦タッチをキャンセルするので-1を指定しておく
							bThinking = false;
						}
						yield return 0;
					}
				
					// With three AI touches: the first frame is the release step (ii -1 to 0), the
					// next three press touches 0, 1 and 2, and the following frame releases with
					// three entries, which starts the attack and ends the phase.
					if(ii < 0){
						// 最初の１回はタッチのリセット実行
						ii++;
						autoTouchInfo = null;
						bNotTouched = true;
					} else if(ii < autoTouchList.Count){
						// AIが思考した選択結果を反映
						autoTouchInfo = autoTouchList[ii];
						ButtonDown(autoTouchInfo.TouchType, autoTouchInfo.TouchID);
						bNotTouched = false;
						ii++;
					} else {
						// 最後まで選択したら、思考状態に変更
						autoTouchInfo = null;	// 思考中は必ずnullにして保持させない
						autoTouchList.Clear();	autoTouchList = null;
						bThinking = true;
						bNotTouched = true;
					}
				} else {
					// オートプレイ一時停止
					autoTouchInfo = null;	// 思考中は必ずnullにして保持させない
					bNotTouched = true;
				}
			} else {
				autoTouchInfo = null;	// 思考中は必ずnullにして保持させない
				// Manual play treats any frame without the primary mouse button held as a release.
				bNotTouched = ! Input.GetMouseButton(0);
			}
			
			// ===========================================================
			// フィーバー該当
			// ===========================================================
			if(FeverCheck()){
				ButtonAddUpdate = false;
				
				//ここでドロップを消灯する必要がある
				AbstractManager<StageDropManager>.GetInstance().SetLightDownDrop();

				yield return 0;
				yield return 0;
				while(AbstractManager<StageDropManager>.GetInstance().DropAnimationCheck() || Input.GetMouseButton(0)){
					yield return 0;
				}

				AbstractManager<StageDropManager>.GetInstance().SetLightUpDropUpdate();
				
				ButtonAddUpdate = true;
				AbstractManager<StagePlayerMonsterManager>.GetInstance().ActiveEffectOff();
				Finish.Invoke(10);
				break;
			}

			// ===========================================================
			// このターンの味方フェイズ
			// ===========================================================
			if(PlayerPhaseUpdate){
				if(bNotTouched){
					AbstractManager<NewGameManager>.GetInstance().AttackLineUpdate = false;

					// 消すドロップが２こ以上あったら
					if(TouchList.Count > 1){
						
						if(bTimeBonusStarted){
							// TIMEボーナス時間計測終了
							nTimeBonusEndTime = GetCurrentMilliSecTime();
							bTimeBonusStarted = false;
						}
						
						EndPlayerTouch(TouchList.Count);
						
						
						{
							StageGameController stGameCtrl = this.GetComponent<StageGameController>();
							stGameCtrl.IngameMenuHideButton();
						}

						// 麻痺解除ボーナスドロップがあるか確認する
						bool bIncludeParalyze = false;
						for(int i=0; i<TouchList.Count; ++i){
							// Only a colourless drop of Paralyze type counts; one is enough to
							// shorten paralysis once, however many are in the chain.
							if(TouchList[i].Color == DropFactory.DropColor.NoColor && TouchList[i].crntType == DropFactory.StoneType.Paralyze){
								bIncludeParalyze = true;
								break;
							}
						}
						// 麻痺解除の特殊効果が含まれていたら、味方および敵の行動不能ターン数を減らす
						if(bIncludeParalyze){
							AbstractManager<StagePlayerMonsterManager>.GetInstance().HealthStatusLockParalyzeTurnCountAtActiveUnit();
						}

						// ドロップ削除情報を生成する
						int mainDamege, subDamege;
						AbstractManager<StagePlayerManager>.GetInstance().CalcExpectedAttack(TouchList.ToArray(),out mainDamege, out subDamege);
						int futureDamege = mainDamege + subDamege;

						// ドロップ消去アクション実行・結果取得

						// 先にドロップ消去予定情報を渡して、攻撃結果を処理してしまう
						AbstractManager<StagePlayerManager>.GetInstance().CalcDropActionResult(TouchList.ToArray());

						//フッキングのエフェクトの残留防止
						AbstractManager<StageDamegeEffectManager>.GetInstance().DisableFutureCombo();
						AbstractManager<StageDamegeEffectManager>.GetInstance().DisableFutureDamege();
						AbstractManager<StageDropManager>.GetInstance().AllDisableAddColor();
						En_Controller.AllDisableAddColor();

						// 攻撃開始
						AttackAnimationFlg = true;

						AbstractManager<StagePlayerMonsterManager>.GetInstance().CheckMonsterAttackMode();
						AbstractManager<StagePlayerManager>.GetInstance().PlayerAnimationPlay(PlayerController.PlayerAnimationName.Throw);

						// 後発攻撃リアクション
						StartCoroutine(StartAttackAnimation(delegate(){
							AbstractManager<BufferDirectionEffectManager>.GetInstance().BufferLogOff();
							AttackAnimationFlg = false;
							// 元の進行に戻す
							Finish.Invoke(10);
						}));

						// Breaking here ends PlayerPhaseCoroutine; Finish is called later from the
						// animation callback, not by this loop.
						break;
					// 一回だけの場合
					// ライン描画をクリア&タッチで消したドロップを明るくするメソッドを呼ぶ
					} else if(TouchList.Count == 1){
						AbstractManager<BufferDirectionEffectManager>.GetInstance().OffPowerGage();
						AbstractManager<BufferDirectionEffectManager>.GetInstance().StockEnd();
						
						TouchList.Clear();
						LineLender();
						
						// Reached only when the chain had two or more cells and was backtracked to
						// one, because the timer starts at two entries.
						if(bTimeBonusStarted){
							// TIMEボーナス時間がまだ計測中(１回だけタッチして終了した場合)
							nTimeBonusEndTime = 0;
							bTimeBonusStarted = false;
						}
						
						// TouchList was cleared just above, so 0 is reported.
						EndPlayerTouch(TouchList.Count);
					}
					
					// Runs once per release: removes previews, relights every drop and returns the
					// player to the wait animation.
					if(UpdateFirst == true){
						AbstractManager<StageDamegeEffectManager>.GetInstance().DisableFutureCombo();
						AbstractManager<StageDamegeEffectManager>.GetInstance().DisableFutureDamege();
						AbstractManager<StageDropManager>.GetInstance().SetLightUpDropUpdate();
						
						UpdateFirst = false;
						
						AbstractManager<StagePlayerMonsterManager>.GetInstance().CheckMonsterAttackMode(TouchList.ToArray());
						AbstractManager<StagePlayerManager>.GetInstance().AnimationReset();			
						AbstractManager<StagePlayerManager>.GetInstance().PlayerAnimationPlay(PlayerController.PlayerAnimationName.wait);
					}
				} else {
					// While held with at least one entry the attack line follows the touch; the
					// set animation plays only on the first held frame after a release.
					if(TouchList.Count >= 1){
						AbstractManager<NewGameManager>.GetInstance().AttackLineUpdate = true;

						if(UpdateFirst == false){
							AbstractManager<StagePlayerManager>.GetInstance().AnimationReset();			
							AbstractManager<StagePlayerManager>.GetInstance().PlayerAnimationPlay(PlayerController.PlayerAnimationName.set);
						}

						UpdateFirst = true;
					} else {
						AbstractManager<NewGameManager>.GetInstance().AttackLineUpdate = false;
					}

					// Lit drops are recomputed only when ButtonDown changed the chain, not on
					// every frame.
					if(TouchUpdated == true){
						TouchUpdated = false;
						
						AbstractManager<StagePlayerMonsterManager>.GetInstance().CheckMonsterAttackMode(TouchList.ToArray());
												
						if(TouchList.Count > 0){
							// With a drop at the end, drops matching its colour and type are lit;
							// while the fever skill 3 allowance lasts, rainbow is passed instead
							// so every drop stays lit.
							if(TouchList[TouchList.Count - 1].TouchType == 0){
								DropFactory.DropColor lastColor = TouchList[TouchList.Count - 1].Color;
								if(IsEnableFeverSkill3Touch())
								{
									lastColor = DropFactory.DropColor.RainBow;	//虹ドロップでのタッチはＯＫ(仕様)
								}
								AbstractManager<StageDropManager>.GetInstance().SetLightUpDropUpdate(TouchList.ToArray(), lastColor, TouchList[TouchList.Count - 1].crntType);
							}
							else if(TouchList[TouchList.Count - 1].size == 0 && TouchList.Count != 1){
								DropFactory.DropColor beforeColor = DropFactory.DropColor.NoColor;
								DropFactory.StoneType beforeType = DropFactory.StoneType.Normal;
								if(IsEnableFeverSkill3Touch())
								{
									beforeColor = DropFactory.DropColor.RainBow;	//虹ドロップでのタッチはＯＫ(仕様)
								}
								else {
									for(int i=TouchList.Count-2; i>=0; --i){
										if(TouchList[i].TouchType == 0){
											beforeColor = TouchList[i].Color;
											beforeType = TouchList[i].crntType;
											break;
										}
									}
								}
								AbstractManager<StageDropManager>.GetInstance().SetLightUpDropUpdate(TouchList.ToArray(), beforeColor, beforeType);
							}
						}

						// The time bonus clock starts once, when the chain first reaches two
						// entries, and keeps running through later additions and backtracks.
						if(TouchList.Count >= 2){
							if(!bTimeBonusStarted){
								// TIMEボーナス時間の計測のスタート
								nTimeBonusStartTime = GetCurrentMilliSecTime();
								bTimeBonusStarted = true;
								// TIMEボーナス開始のタッチ情報送り
								StartTimeBonusTouch();
							}

							// 二つ目のドロップを入力が完了したので、フィーバー後半発動トリガー入力
							if(AbstractManager<StagePlayerManager>.GetInstance().m_bFeverSecondPartWait) {
								// フィーバー発動後半フラグを立てる
								AbstractManager<StagePlayerManager>.GetInstance().FeverStartSecondPart();
							}
						}
					}
				}
			} else {
				AbstractManager<NewGameManager>.GetInstance().AttackLineUpdate = false;
			}
			
			// オートプレイとタッチのタッチ座標をまとめて送る
			UpdatePlayerTouch(autoTouchInfo);
			yield return 0;
		}
	}



	/// <summary>
	/// スタートアタックアニメ(攻撃アニメ)
	/// </summary>
	/// <returns>The attack coroutine.</returns>
	/// <param name="Finish">Finish.</param>
	private IEnumerator StartAttackAnimation(Handler Finish)
	{
		// Order of work: copy the chain, take touched drops off the live map, run the rainbow,
		// bomb and lock checks, sort entries, place and pre-erase enemies, save the interruption
		// point, jump the monster, then loop moving and fishing until every list drains, and
		// finally delete objects, run after-attack skills and release AttackEffectFlg.
		AbstractManager<NewGameManager>.GetInstance().AttackEffectFlg = true;
		// DropsDict maps touched stone IDs to drop objects for the move and fishing coroutines;
		// EnemyDict holds small enemies in the chain; DmDict holds every enemy in the chain that
		// takes damage, keyed by enemy ID.
		Dictionary<int, StageDropsObject>				DropsDict = new Dictionary<int, StageDropsObject>();
		Dictionary<int, EnemyAttackAnimationInfo>			EnemyDict = new Dictionary<int, EnemyAttackAnimationInfo>();
		Dictionary<int, EnemyDamegeInfo>				DmDict = new Dictionary<int, EnemyDamegeInfo>();
		// MoveIDDict keys are slot numbers 0, 1, 2 in order, so MoveIDDict.Count gives the next
		// key; the main loop finds the following slot by scanning upward from a key.
		Dictionary<int, AttackAnimationInfo> 	MoveIDDict = new Dictionary<int, AttackAnimationInfo>();
		List<AttackAnimationInfo>				FishingIDList = new List<AttackAnimationInfo>();
		List<EnemyFishingInfo>					FishingEnemyIDList = new List<EnemyFishingInfo>();
		// Running counter giving every fishing entry a unique ID, which callbacks use to find and
		// remove their own entry.
		int 									FishingEnemyCount = 0;
		List<int>								StoneIDList = new List<int>();

		List<DamegeElementEffect> ElementList = new List<DamegeElementEffect>();

		int[] LiveEnemys = En_Controller.GetLiveEnemyID();
		List<int> BomDestroyCheckEnemy = new List<int>();

		// Reused between attacks; its entries are copies, so the swaps done by MoveStoneChenge
		// never reorder TouchList.
		if(AttackTouchList == null){
			AttackTouchList = new List<TouchColliderInfo>();
		} else {
			AttackTouchList.Clear();
		}
		
		for(int i=0; i < TouchList.Count; ++i){
			AttackTouchList.Add(new TouchColliderInfo(TouchList[i]));
		}

		float Deg = 0f;
		List<Vector2> CalPosition = new List<Vector2>();
		int LastPositionID = -1;
		// RainbowPopFlg is false while a rainbow drop pop is in progress and is set back by its
		// callback; drop refill and the final wait both hold until it is true.
		bool RainbowPopFlg = true;
		bool RainBowPop = false;

		bool LastAttack = false;


		int RainBowID = -1;
		// ======================
		// 虹ドロップ以外の色を、何個消したか数える
		int[] DropCount = new int[AbstractManager<DropFactory>.GetInstance().DropColorCount];
		List<float> DropDegList = new List<float>();
		for(int i=0; i<DropCount.Length; ++i){
			DropCount[i] = 0;
		}
		// Drop creation and falling stop for the whole animation; they restart only near the end,
		// and not at all when a boss dies.
		AbstractManager<StageDropManager>.GetInstance().CreateOff();
		AbstractManager<StageDropManager>.GetInstance().DownUpdateoff();


		// アタックのゲージをしまう前に、キャラクターの攻撃タイプを保持しておく
		StagePlayerMonsterManager.MonsterStatus AttackUnitStatus = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetAttackUnit();
		StageDamegeEffectManager.AttackEffectType AttackUnitType = (StageDamegeEffectManager.AttackEffectType)AttackUnitStatus.m_statusInfo.MainInfo.baseStatus.AttackType;
		
		AttackUnitStatus.HealthStatusHideParalyzeEffect();
		AttackUnitStatus.Controller.HideSkillPoint();
		
		// 自己ベストの最大最少コンボを記録する
		int combCount = GetComboCount();
		if(combCount > AbstractManager<StageDirectiveManager>.GetInstance().MaxCombo){
			AbstractManager<StageDirectiveManager>.GetInstance().SetMaxCombo(combCount);
		}
		if(combCount < AbstractManager<StageDirectiveManager>.GetInstance().MinCombo || AbstractManager<StageDirectiveManager>.GetInstance().MinCombo == 0){
			AbstractManager<StageDirectiveManager>.GetInstance().SetMinCombo(combCount);
		}

		// ドロップを消去する
		for(int i=0; i < TouchList.Count; ++i){
			// Touched drops leave the live map now, but their objects are deleted only after every
			// flight has ended.
			if(!TypeCheckEnemy(TouchList[i].TouchType)){
				// ドロップ管理の生存マップを削除
				AbstractManager<StageDropManager>.GetInstance().StoneObjMapDelete(TouchList[i].TouchID);
			}

			// Builds step angles from the end of the chain backwards: entry k is the angle in
			// radians of the step from cell Count-2-k to Count-1-k. With four cells, entry 0 is
			// step 2 to 3 and entry 2 is step 0 to 1; the slash effect reads them back with
			// Count-2-MoveCount.
			if(i != TouchList.Count - 1){
				Vector2 dist = TouchList[TouchList.Count - 1 - i].Position - TouchList[TouchList.Count - 2 - i].Position;
				float deg = Mathf.Atan2(dist.y,dist.x);
				
				DropDegList.Add(deg);
			}
		}
		yield return 0;

		
		// 虹チェック
		if(RainbowDropPopFlg){
			for(int i = 0; i < TouchList.Count; i++){
				if(!TypeCheckEnemy(TouchList[i].TouchType)){
					DropCount[(int)(TouchList[i].Color)-2]++;
				}
			}
			// 同じ色が5個以上消えていたら、虹ドロップを出す
			for(int i=0; i<DropCount.Length; ++i){
				if(DropCount[i] >= 5){
					RainBowPop = true;
					RainbowPopFlg = false;
					
					RainBowID = AbstractManager<StageDropManager>.GetInstance().RainbowDropPop(TouchList[0].Line,TouchList[0].Lane,delegate() {
						RainbowPopFlg = true;
					});
					break;
				}
			}
		}

		// ==============================
		// 爆弾ドロップチェック
		// ダメージ攻撃を先にリストアップする
		AbstractManager<BomSkillManager>.GetInstance().CheckBomSkill(TouchList.ToArray());
		//実際に爆弾効果を計算する（爆風の地点にもドロップが飛んでくるのでここで処理）
		yield return 0;
		// Bomb targets are listed one frame before their effects are calculated; CalcBombSkills is
		// not waited for.
		AbstractManager<BomSkillManager>.GetInstance().CalcBombSkills(TouchList.ToArray(), delegate(){
		});
		yield return 0;

		// ==============================
		// 地雷ドロップチェック
		{
			// Collects Lock-type drops around every touched cell, without duplicates, and destroys
			// them through DestroyDropAttr_ExecSkill, waiting frame by frame for its callback
			// before going on.
			List<int> destroyDropsList = new List<int>();
			// タッチした周囲の爆弾ドロップをすべて取得する
			for(int i=0; i<TouchList.Count; ++i){
				List<int> lDropsList = AbstractManager<SkillExecutorManager>.GetInstance().ChangeDrop_PickupDropsAroundTheLocation(TouchList[i].Line, TouchList[i].Lane, false);
				// 取得したドロップの中で、爆弾ドロップのみをリストアップ
				foreach(int stoneId in lDropsList){
					if(AbstractManager<StageDropManager>.GetInstance().GetDropStatus(stoneId).crntType == DropFactory.StoneType.Lock){
						if(!destroyDropsList.Contains(stoneId)){
							destroyDropsList.Add(stoneId);
						}
					}
				}
			}
			// 爆弾ドロップがリストアップされていたら実行
			if(destroyDropsList.Count > 0){
				bool	bLoop = true;
				string SkillEffectName = null;	// スキルエフェクト名もなし
				AbstractManager<SkillExecutorManager>.GetInstance().DestroyDropAttr_ExecSkill(destroyDropsList, SkillEffectName, delegate() {
					bLoop = false;
				});
				while(bLoop){
					yield return 0;
				}
			}
		}

		
		// ==============================
		// フィーバーチェック
		// ドロップの特殊変化(ドロップが消えてから。次落ちてくるドロップで変化させる)
		if(IsInFeverSkill2()){
			// A kind 2 fever recolours the untouched neighbours of the chain; the change is not
			// waited for.
			List<int> changeStoneList = MakeFeverSkill2StoneList(TouchList);	// 特殊なので個別
			if(changeStoneList.Count > 0){
				ExecFeverSkill2Change(changeStoneList);
			}
		}
		
		// エフェクト調節
		bool BossLineIncludedFlg = false;
		for(int i = 0; i < TouchList.Count; i++){
			// ドロップなら
			if(TouchList[i].TouchType == 0){
				DropsDict.Add(TouchList[i].TouchID,AbstractManager<StageDropManager>.GetInstance().GetDropStatus(TouchList[i].TouchID));
				StoneIDList.Add(TouchList[i].TouchID);
			} else {
				//ザコ敵なら
				if(TouchList[i].size == 0){
					EnemyDict.Add(TouchList[i].TouchID,new EnemyAttackAnimationInfo(EnemyDict.Count,MoveIDDict.Count,En_Controller.GetEnemyStatus(TouchList[i].TouchID)));
					// Because && binds tighter than ||, the true flag marks the small enemy that
					// ends the chain, or the one just before a large enemy at the end.
					if(i == TouchList.Count - 1 || i == TouchList.Count - 2 && TouchList[TouchList.Count - 1].size != 0){
						DmDict.Add(TouchList[i].TouchID,new EnemyDamegeInfo(i,TouchList[i].TouchID,TouchList[i].Line,TouchList[i].Lane,true));
					} else {
						DmDict.Add(TouchList[i].TouchID,new EnemyDamegeInfo(i,TouchList[i].TouchID,TouchList[i].Line,TouchList[i].Lane,false));
					}
				} else {
				//ボスなら
					DmDict.Add(TouchList[i].TouchID,new EnemyDamegeInfo(i,TouchList[i].TouchID,TouchList[i].Line,TouchList[i].Lane,true));
					//ボスの攻撃が入っているか
					BossLineIncludedFlg = true;
				}
			} 
			// LastPositionID ends as the last index when the last entry is a drop or an enemy of
			// type 1 to 7, otherwise as the second-to-last index. Drop entries before the last
			// also get move slots here, but the slots are rebuilt from AttackTouchList later.
			if(i == TouchList.Count - 1){
				if(TouchList[i].TouchType == 0){
					LastPositionID = i;
				} else {
					if(TypeCheckEnemy(TouchList[i].TouchType)){
						LastPositionID = i;
					}
				}
			} else {
				if(i == TouchList.Count - 2){
					LastPositionID = i;
				}
				//最後の一個前はドロップか
				if(TouchList[i].TouchType == 0){
					MoveIDDict.Add(MoveIDDict.Count,new AttackAnimationInfo(i,TouchList[i].TouchID));
				}
			}
		}


		yield return 0;

		// 敵を一匹ずつ見ていく
		if(EnemyDict.Keys.Count > 0){
			// 対象コルーチンの数
			int[] keys = new int[EnemyDict.Keys.Count];
			EnemyDict.Keys.CopyTo(keys,0);

			// 設置情報を作成する
			List<int>SetLine = new List<int>();
			List<int>SetLane = new List<int>();
			List<int>SetEnemyID = new List<int>();

			int LengthPlus = 0;
			if(BossLineIncludedFlg){
				LengthPlus = 1;
			}

			// Small enemies are given the last cells of the chain in order. Two small enemies with
			// no boss and LastPositionID 5 get cells 4 and 5; with a boss, LengthPlus shifts them
			// one earlier to 3 and 4.
			for(int i = 0; i < keys.Length; i++){
				//エネミーの座標を一回目に通った敵にあげる
				int line = EnemyDict[keys[i]].status.NowLine;
				int lane = EnemyDict[keys[i]].status.NowLane;

				//新しい座標を受け取る
				int li = TouchList[LastPositionID - (keys.Length + LengthPlus - 1 - i)].Line;
				int la = TouchList[LastPositionID - (keys.Length + LengthPlus - 1 - i)].Lane;

				//座標が異なってたら配置し直す
				if( line != li || la != lane){	
					//消滅
					AbstractManager<WavEnemyManager>.GetInstance().EraseEnemy(keys[i]);

					//配置情報を作成
					SetLine.Add(li);
					SetLane.Add(la);
					SetEnemyID.Add(keys[i]);
					
					//座標の移管
					EnemyDict[keys[i]].status.SetPosition(AbstractManager<DropFactory>.GetInstance().GetPosition(line,lane),false);
				}
			}

			//敵を配置
			for(int i = 0; i < SetEnemyID.Count; i++){
				AbstractManager<WavEnemyManager>.GetInstance().SetEnemyOnMap_NowWait(SetEnemyID[i],SetLine[i],SetLane[i]);
			}
		}

		yield return 0;

		//ダメージ対象の敵を確認する
		if(DmDict.Keys.Count > 0){
			//対象の数
			int[] keys = new int[DmDict.Keys.Count];
			DmDict.Keys.CopyTo(keys,0);

			// This first pass only decides LastAttack: if any boss in the chain will die, every
			// damaged enemy is erased in the next pass regardless of its own HP.
			for(int i = 0; i < keys.Length; i++){
				if(TouchList[DmDict[keys[i]].TouchNum].Boss){
					bool destroy = AbstractManager<WavEnemyManager>.GetInstance().WillEnemyDie(DmDict[keys[i]].EnemyID);
					if(destroy){
						LastAttack = true;
					}
				}
			}
			
			// 一匹ずつ見ていく
			for(int i = 0; i < keys.Length; i++){
				bool destroy = AbstractManager<WavEnemyManager>.GetInstance().WillEnemyDie(DmDict[keys[i]].EnemyID);

				if(destroy || LastAttack){
					AbstractManager<WavEnemyManager>.GetInstance().EraseEnemy(DmDict[keys[i]].EnemyID);
				}

				// A large enemy keeps its own grid position as its hit cell; a small one takes the
				// chain cell assigned above, counted back from LastPositionID.
				if(TouchList[DmDict[keys[i]].TouchNum].size != 0){
					// 今の位置を取得する
					StageEnemyStatus status = En_Controller.GetEnemyStatus(DmDict[keys[i]].EnemyID);
					Vector2 Position = status.GetPosition(TouchList[DmDict[keys[i]].TouchNum].TouchType - 1);
					DmDict[keys[i]].LastLine = (int)Position.y;
					DmDict[keys[i]].LastLane = (int)Position.x;
				} else {
					DmDict[keys[i]].LastLine = TouchList[LastPositionID - (keys.Length - 1 - i)].Line;
					DmDict[keys[i]].LastLane = TouchList[LastPositionID - (keys.Length - 1 - i)].Lane;
				}

				DmDict[keys[i]].LastSet = true;
			}

			//ダメージ対象以外の生存エネミーのリストを作成
			for(int i = 0; i < LiveEnemys.Length; i++){

				bool add = true;

				for(int j = 0; j < keys.Length; j++){
					if(LiveEnemys[i] == DmDict[keys[j]].EnemyID){
						add = false;
						break;
					}
				}

				if(add){
					BomDestroyCheckEnemy.Add(LiveEnemys[i]);
				}
			}
		} else {
			for(int i = 0; i < LiveEnemys.Length; i++){
				BomDestroyCheckEnemy.Add(LiveEnemys[i]);
			}
		}

		yield return 0;

		//倒れる予定の敵を消す
		List<int> BomLiveID = new List<int>();
		// BomLiveID stores indexes into LiveEnemys, not enemy IDs, for enemies that survive; a
		// dying boss anywhere also sets LastAttack.
		for(int i = 0; i < LiveEnemys.Length; i++){
			bool destroy = AbstractManager<WavEnemyManager>.GetInstance().WillEnemyDie(LiveEnemys[i]);
			if(destroy){
				StageEnemyStatus es = En_Controller.GetEnemyStatus(LiveEnemys[i]);
				if(es.Info.BossAttribute){
					LastAttack = true;
				}

				AbstractManager<WavEnemyManager>.GetInstance().EraseEnemy(LiveEnemys[i]);
			} else {
				BomLiveID.Add(i);
			}
		}

		yield return 0;

		//爆発で死んだエネミーのリストを作っておく
		List<int> LastAttackDestroyEnemyIDList = new List<int>();

		//飛ばし漏れがないかチェックして実際に削除
		if(LastAttack){
			List<int> DMEnemyIDList = new List<int>();
			int[] keys = new int[DmDict.Keys.Count];
			DmDict.Keys.CopyTo(keys,0);

			for(int i = 0; i < keys.Length; i++){
				DMEnemyIDList.Add(DmDict[keys[i]].EnemyID);
			}

			for(int i = 0; i < BomLiveID.Count; i++){
				if(!DMEnemyIDList.Contains(LiveEnemys[BomLiveID[i]])){
					AbstractManager<WavEnemyManager>.GetInstance().EraseEnemy(LiveEnemys[BomLiveID[i]]);
					//爆発中に死んだエネミのリストを作る
					LastAttackDestroyEnemyIDList.Add(LiveEnemys[BomLiveID[i]]);
				}
			}
		}
		
		yield return 0;

		//消えていたドロップを削除しておく
		AbstractManager<StageDropManager>.GetInstance().SetDropMap();
		
		// 攻撃中断時のデータをセーブ
		if(LastAttack){
			// A restore point is saved before the animation with the phase
			// PlayerAttackInterruption, plus the boss-kill mark when set.
			AbstractManager<GameReturnSaveManager>.GetInstance().SetLastAttack();
		}
		AbstractManager<GameReturnSaveManager>.GetInstance().SetTurnData(StageGameController.GamePhase.PlayerAttackInterruption);
		
		yield return 0;
		
		// ラインをセットする
		//最後の座標を３つたどって登録する(ベクトル算出用)
		if(TouchList.Count > 3){
			for(int i = 0; i < 3; i++){
				CalPosition.Add(TouchList[TouchList.Count - 1 - i].Position);
			}
		} else {
			for(int i = 0; i < 2; i++){
				CalPosition.Add(TouchList[TouchList.Count - 1 - i].Position);
			}
		}
		
		// ラインを書く場所の計算
		// Power ベクトルが目標点
		AbstractManager<StageDropManager>.GetInstance().SetLightDownDrop(StoneIDList.ToArray());
		Vector2 Power, LastPower;
		// Power is the unit direction used by the fishing flights; Deg sets the boss crush
		// direction.
		RotatePowerCal(CalPosition.ToArray(),out Power,out LastPower,out Deg);
		Li_Controller.PositionReset();
		Li_Controller.LineRenderUpdate();
		
		// エフェクト耐性
		AbstractManager<StagePlayerMonsterManager>.GetInstance().ActiveEffectOff();
		
		// ジャンプ敵開始
		bool loop = true;
		// Only the first monster returned by GetAttackMonster jumps.
		StageMonsterInfo[] Monsters = new StageMonsterInfo[]{Mo_Controller.GetAttackMonster(TouchList.ToArray())[0]};
		StartCoroutine(JumpMonsterForEnemy(Monsters,
		                                   AbstractManager<GameDefineManager>.GetInstance().PlayerJumpEnemyStartFrame * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul(),
		                                   AbstractManager<GameDefineManager>.GetInstance().PlayerJumpEnemyStartFirstFrame * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul(),
		                                   AbstractManager<GameDefineManager>.GetInstance().PlayerJumpEnemyMeetingJumpFrame * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul(),
		                                   AbstractManager<GameDefineManager>.GetInstance().PlayerJumpEnemyTarghtJumpSpeed * AbstractManager<NewGameManager>.GetInstance().DesignationSpeedMul(),
		                                   AbstractManager<GameDefineManager>.GetInstance().PlayerJumpEnemyDashSpeed * AbstractManager<NewGameManager>.GetInstance().DesignationSpeedMul(),
		                                   AbstractManager<GameDefineManager>.GetInstance().PlayerJumpEnemyReturnFrame * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul(),
		                                   AbstractManager<GameDefineManager>.GetInstance().PlayerJumpEnemyAddMoveLength,
		                                   AttackTouchList,delegate() {
			loop = false;
		}));
		// Waits for the jump's first callback, fired once every monster has passed through the
		// chain, before damage and bombs are registered; the flight home continues in parallel.
		while(loop){
			yield return 0;
		}
		
		// ダメージ登録
		AbstractManager<StageDamegeEffectManager>.GetInstance().SetDamegeElementEffect(ElementList,TouchList.ToArray(),Monsters);
		
		
		//爆弾を発動する
		AbstractManager<BomSkillManager>.GetInstance().ExecBombSkills(delegate() {
		});
		
		// 爆弾ドロップの場合の演出カメラヒット演出
		bool BomStart = false;
		
		// For each enemy outside the chain: if bombs kill it, it and every LastAttack victim are
		// queued for fishing; if it took any damage it flashes and gets damage and attack effects.
		for(int i = 0; i < BomDestroyCheckEnemy.Count; i++){
			bool destroy = AbstractManager<WavEnemyManager>.GetInstance().WillEnemyDie(BomDestroyCheckEnemy[i]);

			if(destroy){
				FishingEnemyIDList.Add(new EnemyFishingInfo(FishingEnemyCount,BomDestroyCheckEnemy[i]));
				FishingEnemyCount++;
				for(int j = 0; j < LastAttackDestroyEnemyIDList.Count; j++){
					FishingEnemyIDList.Add(new EnemyFishingInfo(FishingEnemyCount,LastAttackDestroyEnemyIDList[j]));
					FishingEnemyCount++;
				}
			}

			WavEnemyManager.DamageItem[] Dameges = AbstractManager<WavEnemyManager>.GetInstance().GetEnemyDamages(BomDestroyCheckEnemy[i]);

			if(Dameges.Length > 0){
				BomStart = true;
				
				StageEnemyStatus s = En_Controller.GetEnemyStatus(BomDestroyCheckEnemy[i]);
				//画面と敵が赤くなる演出
				s.EnemyGraphicFlash();
				
				AbstractManager<StageDamegeEffectManager>.GetInstance().CreateDamegeEffect(Dameges,s.NowLine,s.NowLane,BomDestroyCheckEnemy[i],BomDestroyCheckEnemy[i],delegate(int a) {
					//複数HITシステムでの対応
					return;
				});
				AbstractManager<StageDamegeEffectManager>.GetInstance().CreateAttackEffect(AttackUnitType, 0f, Dameges[0].attribute, s.NowLine, s.NowLane, 0, delegate() {
					return;
				});
			}
		}
		
		//後ヒットストップ
		if(BomStart){
			// A bomb hit freezes time for 4 times DesignationFrameMul frames; the coroutines keep
			// running at timeScale 0 because they resume every frame.
			AbstractManager<CameraManager>.GetInstance().ShakeCamera();
			Time.timeScale = 0;
			StartCoroutine(WaitFrame((int)(4 * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul()),delegate(){
				Time.timeScale = 1;
			}));
		}
		
		// ジャンプ敵着弾
		if(DmDict.Keys.Count > 0){
			int[] keys = new int[DmDict.Keys.Count];
			DmDict.Keys.CopyTo(keys,0);
			for(int i = 0; i < keys.Length; i++){
				//着弾時のジャンプ場所に移動する場合
				if(TouchList[DmDict[keys[i]].TouchNum].size == 0){
					// Small enemies in DmDict are snapped to their assigned chain cell for the
					// landing.
					En_Controller.GetEnemyStatus(DmDict[keys[i]].EnemyID).SetPosition((Vector3)TouchList[LastPositionID - (keys.Length - 1 - i)].Position,false);
				}
			}
		}
		
		// 新移動リスト作成
		MoveIDDict.Clear();
		
		// 敵を飛ばさないようにチェック
		for(int i = 0; i < AttackTouchList.Count; i++){
			// Move slots are rebuilt from AttackTouchList, one per drop, keyed 0, 1, 2 in chain
			// order, with the touch index as ID.
			if(AttackTouchList[i].TouchType == 0){
				MoveIDDict.Add(MoveIDDict.Count,new AttackAnimationInfo(i,AttackTouchList[i].TouchID));
			}
		}
		
		List<int> deleteID = new List<int>();
		List<int> FishDeleteID = new List<int>();
		List<int> FishEnemyDeleteID = new List<int>();
		// first lets the rainbow drop animation start once, on the first finished move.
		bool first = true;
		bool DropDownStart = false;
		bool DamegeEffect = false;
		int MoveIDCount = MoveIDDict.Count;

		// NoHitStop blocks a new hit stop for one frame after one ends, so closely chained hits do
		// not keep time frozen.
		bool NoHitStop = false;

		bool bossloop = false;

		// アニメーション開始
		AbstractManager<StagePlayerManager>.GetInstance().PlayerAnimationPlay(PlayerController.PlayerAnimationName.fish_o
		                                        ,60f
		                                        ,delegate(){
			AbstractManager<FishingLineManager>.GetInstance().LineOff();
		});

		// Main loop, one pass per frame: start the next step of every idle drop, start flights for
		// finished drops and fallen enemies, check damage completion, then remove finished
		// entries. It ends only when moves and both fishing lists are empty, all damage has
		// resolved and no boss flight remains.
		while(true){
			// ドロップやエネミーが止まっているのかの確認
			for(int i = 0; i < MoveIDCount; i++){
				if(MoveIDDict.ContainsKey(i) && !MoveIDDict[i].Loop){
					
					// MoveCount is used as the index of the cell the drop sits on, the next target
					// being MoveCount+1; a drop on the last cell of the chain is queued for
					// removal and fishing.
					if(MoveIDDict[i].MoveCount == TouchList.Count - 1){
						bool add = true;
						for(int j = 0; j < deleteID.Count; j++){
							if(deleteID[j] == i){
								add = false;
							}
						}
						
						if(add){
							deleteID.Add(i);
						}
					} else {
						AttackAnimationInfo moveInfo = null;
						//次の移動を取得
						for(int j = i + 1; j < MoveIDCount; j++){
							if(MoveIDDict.ContainsKey(j)){
								moveInfo = 	MoveIDDict[j];
								break;
							}
						}

						// The touch index is read again because MoveStoneChenge may have swapped
						// an enemy into it; a slot whose entry is no longer a drop ends at once.
						if(AttackTouchList[MoveIDDict[i].ID].TouchType == 0){
							
							MoveIDDict[i].Loop = true;
							
							// Loop marks the slot busy until the one-step move ends; the next step
							// starts on a later frame.
							StartCoroutine(MoveObjCoroutine(DropsDict[MoveIDDict[i].StoneID],AbstractManager<GameDefineManager>.GetInstance().FishingMoveFrame * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul(),AttackTouchList[MoveIDDict[i].MoveCount + 1].Position,moveInfo,i,
							                            delegate(int a) {
								//ダメージ処理
								if(DmDict.Keys.Count > 0){
									int[] keys = new int[DmDict.Keys.Count];
									DmDict.Keys.CopyTo(keys,0);
									
									for(int j = 0; j < keys.Length; j++){
										if(DmDict[keys[j]].LastSet){
											// A hit is an arrival at the cell stored as an enemy's
											// LastLine and LastLane. Only the drop in slot 0
											// applies damage through the effect callback; others
											// show effects only. ComboCount-1 picks the damage
											// entry, so the n-th hit on an enemy uses entry n-1.
											if(AttackTouchList[MoveIDDict[a].MoveCount + 1].Line == DmDict[keys[j]].LastLine && AttackTouchList[MoveIDDict[a].MoveCount + 1].Lane == DmDict[keys[j]].LastLane){
												StageEnemyStatus en = En_Controller.GetEnemyStatus(DmDict[keys[j]].EnemyID);
												int line = DmDict[keys[j]].LastLine;
												int lane = DmDict[keys[j]].LastLane;

												//ダメージを獲得する
												WavEnemyManager.DamageItem[] dameges = AbstractManager<WavEnemyManager>.GetInstance().GetEnemyDamagesByDrops(DmDict[keys[j]].EnemyID);
												WavEnemyManager.DamageItem thisDamage;
												if(dameges.Length > DmDict[keys[j]].ComboCount - 1){
													thisDamage = dameges[DmDict[keys[j]].ComboCount - 1];
												} else {
													thisDamage = null;
												}

												// 最初の移動のときだけダメージを確定する
												if(a == 0)
												{
													//ダメージエフェクト生成
													//最後に攻撃を当てた箇所にエフェクトを生成
													AbstractManager<StageDamegeEffectManager>.GetInstance().CreateDamegeEffect(dameges,DmDict[keys[j]].ComboCount - 1,DmDict[keys[j]].LastLine,DmDict[keys[j]].LastLane,keys[j],DmDict[keys[j]].EnemyID,delegate(int c){
														// ダメージを確定する
														AbstractManager<WavEnemyManager>.GetInstance().ApplyDamageOthers(c, 255);							
														// DamegeEnd is what the loop reads: once every
														// DmDict entry has it, the damage phase counts as
														// complete.
														DmDict[c].EffectEnd = true;
														
														//ダメージをあたえる処理
														bool destroy = AbstractManager<WavEnemyManager>.GetInstance().IsEnemyDead(DmDict[c].EnemyID);
														if(destroy){
															// A dead boss queues itself and every LastAttack
															// victim for fishing; a dead normal enemy queues
															// only itself.
															if(En_Controller.GetEnemyStatus(DmDict[c].EnemyID).Info.BossAttribute){
																AbstractManager<SoundManager>.GetInstance().PlaySound("SE_ZIP_0127");

																//爆破リストに登録
																FishingEnemyIDList.Add(new EnemyFishingInfo(FishingEnemyCount,DmDict[c].EnemyID));
																FishingEnemyCount++;
																for(int n = 0; n < LastAttackDestroyEnemyIDList.Count; n++){
																	FishingEnemyIDList.Add(new EnemyFishingInfo(FishingEnemyCount,LastAttackDestroyEnemyIDList[n]));
																	FishingEnemyCount++;
																}

																DmDict[c].DamegeEnd = true;
															} else {
																AbstractManager<SoundManager>.GetInstance().PlaySound("SE_ZIP_0126");
																
																//釣りリストに登録
																FishingEnemyIDList.Add(new EnemyFishingInfo(FishingEnemyCount,DmDict[c].EnemyID));
																FishingEnemyCount++;

																DmDict[c].DamegeEnd = true;
															}
														} else {
															//爆発や奥義で死んでいたら釣って消す
															if(LastAttack){
																AbstractManager<SoundManager>.GetInstance().PlaySound("SE_ZIP_0126");
																//釣りリストに登録
																FishingEnemyIDList.Add(new EnemyFishingInfo(FishingEnemyCount,DmDict[c].EnemyID));
																FishingEnemyCount++;

																DmDict[c].DamegeEnd = true;
															} else {
																DmDict[c].DamegeEnd = true;
															}
														}
													});

													//キャラクタ側の攻撃アニメーション
													int uniqueId = AttackUnitStatus.m_statusInfo.MainInfo.baseStatus.Rare;
													if(AbstractManager<NewGameManager>.GetInstance().ChengeAllCharaRareFlg){
														uniqueId = AbstractManager<NewGameManager>.GetInstance().ChengeAllCharaRareNum;
													}
													int subattri = -1;
													if(AttackUnitStatus.m_statusInfo.SubInfo != null){
														subattri = AttackUnitStatus.m_statusInfo.SubInfo.baseStatus.Attribute;
													}
													en.PlayElementEffect(line, lane, AttackUnitStatus.m_statusInfo.MainInfo.baseStatus.Attribute, uniqueId, subattri, AttackUnitStatus.m_statusInfo.MainInfo.baseStatus.UniqueEffectID);

												} else {
													//ダメージエフェクト生成
													//ダメージを通さずに攻撃エフェクトだけ作るので「何も通らない箇所にエフェクトを生成」
													AbstractManager<StageDamegeEffectManager>.GetInstance().CreateDamegeEffect(dameges,DmDict[keys[j]].ComboCount - 1,DmDict[keys[j]].LastLine,DmDict[keys[j]].LastLane,keys[j],DmDict[keys[j]].EnemyID,delegate(int c){
														/* 何も通さないのでここで定義を終了する */
													});
												}
												en.EnemyGraphicFlash();
												
												//ドロップが捕まっている回転をスラッシュエフェクトに入れる
												float SlScale = AbstractManager<StageDamegeEffectManager>.GetInstance().GetSlashRotRange(DropDegList[AttackTouchList.Count - 2 - MoveIDDict[a].MoveCount]);
												
												//敵についたらエフェクトを生成する
												en.PlaySlashEffect(AttackUnitType,SlScale,AttackUnitStatus.m_statusInfo.MainInfo.baseStatus.Attribute,line,lane,DmDict[keys[j]].ComboCount,delegate() {
													//エフェクト
												});
												
												//かけらエフェクトの生成
												AbstractManager<StageDamegeEffectManager>.GetInstance().CreateUncleanEffect(SlScale,line,lane,TouchList[DmDict[keys[j]].TouchNum].size,delegate() {
													//エフェクト
												});
												
												// The combo counter shown is this enemy's own
												// ComboCount, which rises by one per hit below.
												AbstractManager<StageDamegeEffectManager>.GetInstance().CreateCombo(line,lane,DmDict[keys[j]].ComboCount,DmDict[keys[j]].EnemyID);

												AbstractManager<CameraManager>.GetInstance().ShakeCamera();
												
												//派手さカウントによって音を変える
												if(ElementList[0].Power == 1){
													AbstractManager<SoundManager>.GetInstance().PlaySound("SE_ZIP_0104");
													AbstractManager<SoundManager>.GetInstance().PlaySound("SE_ZIP_0107");
												} else {
													AbstractManager<SoundManager>.GetInstance().PlaySound("SE_ZIP_0105");
													AbstractManager<SoundManager>.GetInstance().PlaySound("SE_ZIP_0108");
												}
												
												// Hits from slots after 0 freeze time for 4 times
												// DesignationFrameMul frames, except while time is
												// already frozen or during the one-frame cool-down
												// after a freeze.
												if(Time.timeScale != 0 && a != 0 && !NoHitStop){
													Time.timeScale = 0;
													StartCoroutine(WaitFrame((int)(4 * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul()),delegate(){
														Time.timeScale = 1;
														NoHitStop = true;
														StartCoroutine(WaitFrame(1, delegate() {
															NoHitStop = false;
														}));
													}));
												}
												DmDict[keys[j]].ComboCount++;
											}
										}
									}
								}
								
								// Advancing MoveCount and clearing Loop lets the loop start the
								// next step or, at the last cell, queue removal.
								MoveIDDict[a].MoveCount++;
								MoveIDDict[a].Loop = false;
							}));
							
						} else {
							deleteID.Add(i);
						}					
					}
				}
			}

			//釣り戻し（ドロップ）
			for(int i = 0; i < FishingIDList.Count; i++){
				if(!FishingIDList[i].Loop){
					FishingIDList[i].Loop = true;

					// A flight carries a drop from its last cell to BikuAnchor; entries that are
					// no longer drops are marked finished at once.
					if(AttackTouchList[FishingIDList[i].ID].TouchType == 0){
						StartCoroutine(FishingObjCoroutine(DropsDict[FishingIDList[i].StoneID],Power,LastPower,
						                                   AbstractManager<GameDefineManager>.GetInstance().FishingUpperFrame * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul(),
						                                   AbstractManager<GameDefineManager>.GetInstance().FishingDownerFrame * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul(),
						                                   FishingIDList[i].ID,delegate(int a) {
							// The finished ID is removed from FishingIDList on the loop's next
							// pass, not inside this callback.
							FishDeleteID.Add(a);

							AbstractManager<StagePlayerManager>.GetInstance().AddGpp(1);

							if (AttackTouchList[a].crntType == DropFactory.StoneType.Poison)
							{
								// Poison drops cost 5% of max HP, truncated: a max HP of 1234
								// gives 61.
								float ratio = 0.05f;
								int poisonDamage = (int)(AbstractManager<StagePlayerManager>.GetInstance().GetMaxHP() * ratio);
								AbstractManager<StagePlayerManager>.GetInstance().PoisonDamage(poisonDamage);
							}
							
							if (AttackTouchList[a].crntType == DropFactory.StoneType.Paralyze)
							{
								// A fished Paralyze drop paralyses the attack unit for one turn
								// and plays the skill effect on that stone.
								StagePlayerMonsterManager.MonsterStatus attackStatus
									= AbstractManager<StagePlayerMonsterManager>.GetInstance().GetAttackUnit();
								StagePlayerMonsterManager.HealthStatusKind healthStatus
									= AbstractManager<StagePlayerMonsterManager>.GetInstance().ConvertStoneTypeToPlayerHealthStatus(AttackTouchList[a].crntType);
								
								int stoneId = AttackTouchList[a].TouchID;
								int turn = 1;
								string skillEffectName = "eff024";
								GameObject prefab = null;
								
								// スキルエフェクトをドロップに適用
								AbstractManager<SkillExecutorManager>.GetInstance().SkillEffectAtStone(stoneId, skillEffectName, prefab, delegate() {
									return /** エフェクトコールバック **/;
								});

								attackStatus.HealthStatusAffect(healthStatus,turn,1f,0,null,delegate(){
									return;
								});
							}
							
							AbstractManager<StagePlayerManager>.GetInstance().BIKUAnimation(PlayerController.EBikuAnimationKind.DropIn);
							AbstractManager<SoundManager>.GetInstance().PlaySound("SE_ZIP_0142");
						}));
					} else {
						FishDeleteID.Add(FishingIDList[i].ID);
					}
				}
			}

			//釣り戻し（エネミー）
			for(int i = 0; i < FishingEnemyIDList.Count; i++){
				//リストが取得していない場合は処理する
				if(!FishingEnemyIDList[i].Loop){
					// Loop marks the entry as launched so it is started only once while it waits
					// for removal.
					FishingEnemyIDList[i].Loop = true;
					
					AbstractManager<WavEnemyManager>.GetInstance().EnemyDropEffect(FishingEnemyIDList[i].StoneID);

					// Bosses get the crush-and-bounce flight and hold bossloop until it lands;
					// other enemies fly directly and are disabled on arrival.
					if(En_Controller.GetEnemyStatus(FishingEnemyIDList[i].StoneID).Info.BossAttribute){
						//start ボスだった場合の処理
						bossloop = true;
						StartCoroutine(FishingEnemyMaximumCoroutine(En_Controller.GetEnemyStatus(FishingEnemyIDList[i].StoneID),Deg,Power
						                                      ,AbstractManager<GameDefineManager>.GetInstance().FishingEnemyUpperFrame * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul(),
						                                      AbstractManager<GameDefineManager>.GetInstance().FishingEnemyDownerFrame * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul(),
						                                      FishingEnemyIDList[i].ID,delegate(int a) {
							FishEnemyDeleteID.Add(a);
							bossloop = false;
							AbstractManager<StagePlayerManager>.GetInstance().BIKUAnimation(PlayerController.EBikuAnimationKind.EnemyInWithCoins);
							AbstractManager<SoundManager>.GetInstance().PlaySound("SE_ZIP_0142");
						}));

						//end
					} else {
						//start ボスじゃなかった場合の処理
						StartCoroutine(FishingEnemyMinimumCoroutine(En_Controller.GetEnemyStatus(FishingEnemyIDList[i].StoneID),Power
						                                      ,AbstractManager<GameDefineManager>.GetInstance().FishingEnemyUpperFrame * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul(),
						                                      AbstractManager<GameDefineManager>.GetInstance().FishingEnemyDownerFrame * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul(),
						                                      FishingEnemyIDList[i].ID,delegate(int a) {
							FishEnemyDeleteID.Add(a);
							
							int stoneid = -1;
							for(int j = 0; j < FishingEnemyIDList.Count; j++){
								if(FishingEnemyIDList[j].ID == a){
									stoneid = FishingEnemyIDList[j].StoneID;
									break;
								}
							}
							
							if(stoneid != -1){
								AbstractManager<WavEnemyManager>.GetInstance().DisableEnemy(stoneid);
							}
							
							AbstractManager<StagePlayerManager>.GetInstance().BIKUAnimation(PlayerController.EBikuAnimationKind.EnemyInWithCoins);
							AbstractManager<SoundManager>.GetInstance().PlaySound("SE_ZIP_0142");
						}));
					}
				}
			}
			
			//ダメージエフェクトを通ってないなら敵のコルーチンが終わっているか見に行く
			if(!DamegeEffect){
				// DamegeEffect latches true once every DmDict entry reports DamegeEnd, or at once
				// when nothing was hit.
				if(DmDict.Count > 0){
					int count = 0;
					int[] keys = new int[DmDict.Keys.Count];
					DmDict.Keys.CopyTo(keys,0);
					
					for(int i = 0; i < keys.Length; i++){
						if(DmDict[keys[i]].DamegeEnd){
							count++;
						}
					}
					
					if(count == keys.Length){
						DamegeEffect = true;
					}
				} else {
					DamegeEffect = true;
				}
			}
			
			yield return 0;
			
			if(deleteID.Count > 0){
				
			}
			
			// Finished drop moves become fishing entries with their needle hidden; slots that now
			// hold an enemy only hide that enemy's needle.
			for(int i = deleteID.Count - 1; i >= 0; i--){
				if(AttackTouchList[MoveIDDict[deleteID[i]].ID].TouchType == 0){
					DropsDict[AttackTouchList[MoveIDDict[deleteID[i]].ID].TouchID].SetNeedleOff();
					FishingIDList.Add(new AttackAnimationInfo(MoveIDDict[deleteID[i]].ID,MoveIDDict[deleteID[i]].StoneID));
				} else {
					if(DmDict.Keys.Count > 0){
						int[] keys = new int[DmDict.Keys.Count];
						DmDict.Keys.CopyTo(keys,0);
						for(int j = 0; j < keys.Length; j++){
							//ボスを無に戻すときはエフェクトを消す
							if(DmDict[keys[j]].EnemyID == MoveIDDict[deleteID[i]].StoneID){
								En_Controller.GetEnemyStatus(DmDict[keys[j]].EnemyID).SetNeedleOff();
								break;
							}
						}
					}
				}
			
				// Removing the slot is what empties MoveIDDict, one of the conditions for refill
				// and for leaving the loop.
				MoveIDDict.Remove(deleteID[i]);
				
				// The rainbow drop starts its appearance animation on the first removal only.
				if(first){
					first = false;
					if(RainBowPop){
						AbstractManager<StageDropManager>.GetInstance().DropForceAnimation(true,RainBowID);
					}
				}
			}
			
			deleteID.Clear();
			
			//ドロップを取得してないかチェック
			for(int i = 0; i < FishDeleteID.Count; i++){
				// Finds the position of the finished fishing entry by its ID, then removes it.
				int count = 0;
				for(int j = 0; j < FishingIDList.Count; j++){
					if(FishDeleteID[i] == FishingIDList[j].ID){
						count = j;
					}
				}
				
				FishingIDList.RemoveAt(count);
			}
			
			FishDeleteID.Clear();
			
			//エネミーを取得してないかチェック
			for(int i = 0; i < FishEnemyDeleteID.Count; i++){
				int count = 0;
				for(int j = 0; j < FishingEnemyIDList.Count; j++){
					if(FishEnemyDeleteID[i] == FishingEnemyIDList[j].ID){
						count = j;
					}
				}
				
				FishingEnemyIDList.RemoveAt(count);
			}
			
			FishEnemyDeleteID.Clear();
			
			//ダメージを通してないなら終わってるか見てから落下を開始する
			if(MoveIDDict.Count == 0 && !DropDownStart && DamegeEffect && RainbowPopFlg && !LastAttack){
				DropDownStart = true;
				AbstractManager<StageDropManager>.GetInstance().CreateStart();
				AbstractManager<StageDropManager>.GetInstance().DownUpdateStart();
			}

			//
			if(MoveIDDict.Count == 0 && FishingIDList.Count == 0 && FishingEnemyIDList.Count == 0 && DamegeEffect){
				// The final exit waits for a boss flight even after its list entry is gone.
				while(bossloop){
					yield return 0;
				}
				break;
			}
		}

		//ドロップを消して終登録する（完全に処理が終わってから行う）
		for(int i = 0; i < TouchList.Count; i++){
			// Touched drops are deleted for good only now, after every flight has ended.
			if(!TypeCheckEnemy(TouchList[i].TouchType)){
				// ドロップ管理の生存マップを削除
				AbstractManager<StageDropManager>.GetInstance().StoneObjDelete(TouchList[i].TouchID);
			}
		}
		//移動先が敵なら
		if(DmDict.Keys.Count > 0){
			int[] keys = new int[DmDict.Keys.Count];
			DmDict.Keys.CopyTo(keys,0);
			// Small survivors among damaged enemies settle on their assigned chain cell; dead
			// ones, or all of them on a boss kill, are deleted from the wave.
			for(int i = 0; i < keys.Length; i++){
				//最後のが移動ではないなら
				bool destroy = AbstractManager<WavEnemyManager>.GetInstance().IsEnemyDead(DmDict[keys[i]].EnemyID);
				//爆発に殺られていないなら
				if(!destroy && !LastAttack){
					if(En_Controller.GetEnemyStatus(DmDict[keys[i]].EnemyID).Info.Size == 0){
						//新しい座標を受け取る
						int li = TouchList[LastPositionID - (keys.Length - 1 - i)].Line;
						int la = TouchList[LastPositionID - (keys.Length - 1 - i)].Lane;
						En_Controller.GetEnemyStatus(DmDict[keys[i]].EnemyID).SetLineLanePosition(li,la);
					}
				} else {
					AbstractManager<WavEnemyManager>.GetInstance().DeleteWavEnemy(DmDict[keys[i]].EnemyID);
				}
			}
		}
		
		//爆弾ドロップ
		for(int i = 0; i < BomDestroyCheckEnemy.Count; i++){
			// Enemies outside the chain that bombs killed are deleted here.
			bool destroy = AbstractManager<WavEnemyManager>.GetInstance().IsEnemyDead(BomDestroyCheckEnemy[i]);

			if(destroy){
				AbstractManager<WavEnemyManager>.GetInstance().DeleteWavEnemy(BomDestroyCheckEnemy[i]);
			}
		}

		//飛び出し死亡した奴を削除しておく
		for(int i = 0; i < LastAttackDestroyEnemyIDList.Count; i++){
			// Enemies erased by a boss kill are deleted even if they were never hit.
			AbstractManager<WavEnemyManager>.GetInstance().DeleteWavEnemy(LastAttackDestroyEnemyIDList[i]);
		}

		// Waits for a pending rainbow pop, then plays its appearance; both are skipped on a boss
		// kill.
		while(!RainbowPopFlg && !LastAttack){
			yield return 0;
		}

		//虹
		if(RainBowID != -1 && !LastAttack){
			AbstractManager<StageDropManager>.GetInstance().DropForceAnimation(false,RainBowID);
		}
		
		//落下フラグ
		if(!DropDownStart && !LastAttack){
			AbstractManager<StageDropManager>.GetInstance().CreateStart();
			AbstractManager<StageDropManager>.GetInstance().DownUpdateStart();
		}

		
		bool	bExecComp = false;
		// After-attack enemy skills run and are waited for before TouchList is cleared and buttons
		// work again.
		AbstractManager<WavEnemyManager>.GetInstance().StartAfterPlayerAttackSkills(delegate() {
			bExecComp = true;
		});

		while(!bExecComp){
			yield return 0;
		}

		// ドロップ情報とタッチ情報のクリア
		TouchList.Clear();
		AttackTouchList.Clear();
		LineLender();
		AbstractManager<WavEnemyManager>.GetInstance().ClearAllEnemyDamage();
		
		yield return 0;
		
		// Waits for refilled drops to settle, except on a boss kill when no refill was started.
		while(!LastAttack && AbstractManager<StageDropManager>.GetInstance().DropAnimationCheck()){
			yield return 0;
		}

		// Clearing AttackEffectFlg is the last gate ButtonDown checks, so touches become possible
		// again only from here.
		AbstractManager<NewGameManager>.GetInstance().AttackEffectFlg = false;
		AttackUnitStatus.Controller.DispSkillPoint();		// スキルポイントゲージを下げていたら起こしてあげてください
		AttackUnitStatus.HealthStatusDispParalyzeEffect(false);
		
		yield return 0;
		Finish.Invoke();
	}
	
	
	/// <summary>
	/// フレーム待機メソッド
	/// </summary>
	/// <param name="Frame">Frame.</param>
	/// <param name="Finish">Finish.</param>
	private IEnumerator WaitFrame(int Frame,Handler Finish)
	{
		float f = 0;
		// f grows by GetWorldFrameRate each frame and the callback fires on the first frame f
		// reaches Frame; with a rate of 1, WaitFrame(4, ...) fires after four frames. It yields
		// rather than waiting on scaled time, so it still finishes while Time.timeScale is 0,
		// which the hit stops need.
		while(f< Frame){
			yield return 0;
			f += AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRate();
		}
		Finish.Invoke();
	}
	
	/// <summary>
	/// From the last touch positions (newest first): LastPower is the last stroke, Power the unit
	/// direction of the whole stroke and Deg its angle with y turned down (the crush direction).
	/// </summary>
	private void RotatePowerCal(Vector2[] Positions, out Vector2 Power, out Vector2 LastPower, out float Deg)
	{
		LastPower = Positions[0] - Positions[1];
		Vector2 v = Positions[0] - Positions[Positions.Length - 1];
		float len = Mathf.Sqrt(v.x * v.x + v.y * v.y);
		// A zero-length stroke falls back to (1, 0.1). With newest (3,0) and oldest (1,0), Power
		// is (1,0) and Deg is 0.
		Power = len > 0f ? new Vector2(v.x / len, v.y / len) : new Vector2(1, .1f);
		Deg = Mathf.Atan2(-Power.y, Power.x);
	}

	/// <summary>
	/// 座標移動コルーチン
	/// </summary>
	/// <param name="obj">移動ドロップ</param>
	/// <param name="Power">パワーベクトル.</param>
	/// <param name="LastPower">最後のパワーベクトル.</param>
	/// <param name="Frame">打ち上げフレーム</param>
	/// <param name="DownerFrame">落下フレーム</param>
	/// <param name="ID">ID</param>
	/// <param name="Finish">Finish.</param>
	private IEnumerator FishingObjCoroutine(StageDropsObject obj,Vector2 Power,Vector2 LastPower,float Frame,float DownerFrame,int ID,HandlerINT Finish)
	{
		Vector3 pos = obj.Drop.transform.position;
		float distance = Vector2.Distance(Vector2.zero,LastPower);
		// Overshoot phase: the drop keeps moving along the last stroke for
		// FishingJumpAddMoveLength at its per-step speed. With stroke length 2, add length 1,
		// FishingMoveFrame 10 and multiplier 1: count 0.5, speed 0.2, and 5 frames of 0.2 give
		// exactly 1.
		float count = AbstractManager<GameDefineManager>.GetInstance().FishingJumpAddMoveLength / distance;
		float Speed = distance / (AbstractManager<GameDefineManager>.GetInstance().FishingMoveFrame * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul());
		// Angle taken with atan2(x, y), measured from +y, so sin gives the x part and cos the y
		// part below.
		float Deg = Mathf.Atan2(LastPower.x,LastPower.y);
		float frame = AbstractManager<GameDefineManager>.GetInstance().FishingMoveFrame * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul() * count;
		Vector2 plus = new Vector2( Speed * Mathf.Sin(Deg), Speed * Mathf.Cos(Deg));
		
		Vector3 Targhtpos = pos;
		Targhtpos.x += LastPower.x * count;
		Targhtpos.y += LastPower.y * count;

		for(float i = 0; i < frame;i += AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale()){
			pos.x += plus.x * AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale();
			pos.y += plus.y * AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale();
			pos.z = AbstractManager<DepthManager>.GetInstance().FishingUp_MITAMADrop;
			obj.Drop.transform.position = pos;
			yield return 0;
		}
		
		pos.z = AbstractManager<DepthManager>.GetInstance().FishingUp_MITAMADrop;
 		pos = Targhtpos;
		obj.Drop.transform.position = pos;
		Vector3 rot = obj.Drop.transform.rotation.eulerAngles;

		Vector3 targhtpos = BikuAnchor.transform.position;
		Vector3 Last = new Vector3(targhtpos.x,AbstractManager<GameDefineManager>.GetInstance().FishingUpperPoint,0);
		float sa = Last.y - pos.y;

		//ユーザのプレイしているエリアの最高高度
		float max = Last.y - AbstractManager<DropFactory>.GetInstance().GetPosition(AbstractManager<DropFactory>.GetInstance().MaxLine - 1,0).y;
		//掛け算したらスロー率が出る
		float rate = 1f - ((max - sa) / max);
		
		float f = Frame;
		f *= rate;

		//ベクトルで使う係数
		float ya = pos.y;
		float yb = Power.y;
		float yz = ya / f + yb - Last.y / f;
		// xc is |xz| to the power 1/f, so xc^f equals |xz| and at i = f the extra term xc^i * i
		// has size |xa + xb*f - Last.x|, the gap between the straight path and the top point. The
		// same holds for y, and the position is set to Last afterwards in any case.
		float yc = Mathf.Pow(Mathf.Abs(yz),1f / f);
		
		float xa = pos.x;
		float xb = Power.x;
		float xz = xa / f + xb - Last.x / f;
		float xc = Mathf.Pow(Mathf.Abs(xz),1f / f);
		// xSign is -1 when Power points right, or when Power has no x part and the drop is left of
		// the anchor; otherwise it stays 1.
		float xSign = 1;
		if(Power.x > 0)
		{
			xSign = -1f;
		}
		if(Power.x == 0 && pos.x < targhtpos.x){
			xSign = -1f;
		}

		pos.z = AbstractManager<DepthManager>.GetInstance().FishingUp_MITAMADrop;
		float x = 0;
		float y = 0;
		Vector2 speed = new Vector2();
		for(float i = 1f; i < f;i += AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale()){
			x = xa + xb * i + Mathf.Pow(xc,i) * i * xSign;
			y = ya + yb * i + Mathf.Pow(yc,i) * i;
			
			speed.x = x - pos.x;
			speed.y = y - pos.y;
			
			float deg = Mathf.Atan2(speed.y,speed.x);
			// Turns the travel direction into degrees and subtracts 90 so the drop's up axis
			// points along its motion.
			rot.z = (deg / (Mathf.PI * 2)) * 360f ;
			rot.z -= 90f;
			pos.x = x;
			pos.y = y;
			
			obj.Drop.transform.position = pos;
			obj.Drop.transform.rotation = Quaternion.Euler(rot);
			yield return 0;

			// FishingEffectFreeze pauses every flight without losing progress; it is checked after
			// each step in all movement coroutines here.
			while(AbstractManager<NewGameManager>.GetInstance().FishingEffectFreeze){
				yield return 0;
			}
		}

		pos.x = Last.x;
		pos.y = Last.y;
		obj.Drop.transform.position = pos;

		f = DownerFrame;

		// Fall phase: a straight line from the top point to the anchor in DownerFrame equal steps,
		// on the fishing-down layer and depth.
		Vector3 length = targhtpos - pos;
		length /= f;

		x = pos.x;
		y = pos.y;

		pos.z = AbstractManager<DepthManager>.GetInstance().FishingDown_MITAMADrop;

		obj.Drop.ChangeLayer(AbstractManager<GameDefineManager>.GetInstance().FishingDownLayer);
		for(float i = 1f; i < f;i += AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale()){
			x += length.x * AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale();
			y += length.y  * AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale();

			speed.x = x - pos.x;
			speed.y = y - pos.y;
			
			float deg = Mathf.Atan2(speed.y,speed.x);

			rot.z = (deg / (Mathf.PI * 2)) * 360f ;
			rot.z -= 90f;

			pos.x = x;
			pos.y = y;

			obj.Drop.transform.position = pos;
			obj.Drop.transform.rotation = Quaternion.Euler(rot);

			yield return 0;

			while(AbstractManager<NewGameManager>.GetInstance().FishingEffectFreeze){
				yield return 0;
			}
		}

		pos.x = targhtpos.x;
		pos.y = targhtpos.y;
		obj.Drop.transform.position = pos;
		
		// The object is hidden at the anchor, and the callback waits one more frame before
		// reporting.
		obj.Drop.SetActive(false);
		
		//陸が重なってハイドって不具合があるので一フレ遅らせます。
		yield return 0;
		
		Finish.Invoke(ID);
	}
	
	private IEnumerator FishingEnemyObjCoroutine(StageEnemyStatus obj,Vector2 Power,float Frame,float DownerFrame,Vector3 LastScale,int ID,HandlerINT Finish,Handler VibeFinsih = null)
	{
		// Stages: wait 16 times DesignationFrameMul frames and for the slash effect, wobble, run
		// the optional VibeFinsih, hit stop, explosion, rise to the top point while turning once,
		// then fall to the anchor at LastScale.
		for(float i = 0; i < 16f * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul(); i += AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale()){
			yield return 0;
		}

		//エフェクトなどが終わるの待機
		while(obj.PlaySlashCheck()){
			yield return 0;
		}
		
		//ちょっとプルプル
		float VibeTime = 16f * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul();
		float VibeRot = 0f;
		float MaxRot = 16f;
		// Wobble: the swing speed VibeRot grows by MaxRot / VibeTime each frame, and the direction
		// flips whenever the swing since the last flip reaches MaxRot, so the enemy swings about
		// MaxRot degrees at a time, faster and faster.
		float addVibe = MaxRot / VibeTime;
		float g = 1f;
		float addRot = 0f;
		
		Vector3 nowRot = obj.EnemyObj.transform.rotation.eulerAngles;
		for(float i = 1; i <= VibeTime; i += AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale()){
			if(addRot >= MaxRot){
				addRot = 0;
				g *= -1;
			}
			VibeRot += addVibe * AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale();
			
			nowRot.z += VibeRot * g * AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale();
			
			addRot += VibeRot * AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale();
			
			obj.EnemyObj.transform.rotation = Quaternion.Euler(nowRot);
			yield return 0;
		}
		
		// Only the boss path passes VibeFinsih; it runs once, right after the wobble.
		if(VibeFinsih != null){
			VibeFinsih();
			//キャラクターの上に
			obj.EnemyObj.ChangeLayer(10);
		}
		
		nowRot = Vector3.zero;
		
		obj.EnemyObj.transform.rotation = Quaternion.Euler(nowRot);
		
		obj.EnemyGraphicFlash();
		
		obj.UIPurge();
		
		// The hit stop is skipped when time is already frozen by another effect.
		if(Time.timeScale != 0){
			bool loop = true;
			AbstractManager<CameraManager>.GetInstance().ShakeCamera();
			Time.timeScale = 0;
			StartCoroutine(WaitFrame((int)(4 * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul()),delegate(){
				Time.timeScale = 1;
				loop = false;
			}));
			while(loop){
				yield return 0;
			}
		}

		//爆発エフェクト
		AbstractManager<StageDamegeEffectManager>.GetInstance().CreateBomberEffect(obj.EnemyObj.transform.position);
		//Kegare
		AbstractManager<WavEnemyManager>.GetInstance().KegareBomberEffectOn(obj.EnemyID);


		Vector3 pos = obj.Position;
		Vector3 targhtpos = BikuAnchor.transform.position;
		Vector3 Last = new Vector3(targhtpos.x,AbstractManager<GameDefineManager>.GetInstance().FishingUpperPoint,0);
		
		float sa = Last.y - pos.y;
		
		//ユーザのプレイしているエリアの最高高度
		float max = Last.y - AbstractManager<DropFactory>.GetInstance().GetPosition(AbstractManager<DropFactory>.GetInstance().MaxLine - 1,0).y;
		//掛け算したらスロー率が出る
		float rate = 1f - ((max - sa) / max);

		float f = Frame;
		f *= rate;
		
		//ベクトルで使う係数
		float ya = pos.y;
		float yb = Power.y;
		float yz = ya / f + yb - Last.y / f;
		float yc = Mathf.Pow(Mathf.Abs(yz),1f / f);
		
		float xa = pos.x;
		float xb = Power.x;
		float xz = xa / f + xb - Last.x / f;
		float xc = Mathf.Pow(Mathf.Abs(xz),1f / f);
		float xSign = 1;
		if(Power.x > 0)
		{
			xSign = -1f;
		}
		if(Power.x == 0 && pos.x < targhtpos.x){
			xSign = -1f;
		}

		pos.z = AbstractManager<DepthManager>.GetInstance().FishingUp_MITAMADrop;
		float x = 0;
		float y = 0;
		Vector2 speed = new Vector2();
		Vector3 rot = obj.EnemyObj.transform.localRotation.eulerAngles; // より自然に見えるようにローカルを使う
		float deg = rot.z;
		// -360 / f degrees per frame makes one full clockwise turn over the rise.
		float degspeed = -360f / f;
		for(float i = 1f; i < f;i += AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale()){
			x = xa + xb * i + Mathf.Pow(xc,i) * i * xSign;
			y = ya + yb * i + Mathf.Pow(yc,i) * i;
			
			speed.x = x - pos.x;
			speed.y = y - pos.y;

			//　より自然に見えるように一定速度で回転させる
			deg += degspeed * AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale();
			rot.z = deg;
			pos.x = x;
			pos.y = y;
			
			obj.SetPosition(pos);
			
			//+Localに変更
			obj.EnemyObj.transform.localRotation = Quaternion.Euler(rot);

			yield return 0;

			while(AbstractManager<NewGameManager>.GetInstance().FishingEffectFreeze){
				yield return 0;
			}
		}
		
		pos.x = Last.x;
		pos.y = Last.y;
		obj.SetPosition(pos);
		
		f = DownerFrame;

		Vector3 length = targhtpos - pos;
		length /= f;
		x = pos.x;
		y = pos.y;

		pos.z = AbstractManager<DepthManager>.GetInstance().FishingDown_Enemy;
		// LastScale sets the sprite scale for the fall: 1 for normal enemies, half width and
		// height for bosses.
		obj.EnemyObj.transform.localScale = LastScale;
		obj.EnemyObj.ChangeLayer(AbstractManager<GameDefineManager>.GetInstance().FishingDownLayer);
		for(float i = 1f; i < f;i += AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale()){
			x += length.x * AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale();
			y += length.y * AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale();

			speed.x = x - pos.x;
			speed.y = y - pos.y;
			
			deg = Mathf.Atan2(speed.y,speed.x);
			
			//エネミーは回転しない

			pos.x = x;
			pos.y = y;

			obj.SetPosition(pos);

			yield return 0;

			while(AbstractManager<NewGameManager>.GetInstance().FishingEffectFreeze){
				yield return 0;
			}
		}
		
		pos.x = targhtpos.x;
		pos.y = targhtpos.y;
		obj.SetPosition(pos);

		//消去前にけがれエフェクトを消す
		AbstractManager<WavEnemyManager>.GetInstance().KegareEffectOff(obj.EnemyID);
		
		yield return 0;
		
		Finish.Invoke(ID);
	}
	
	private IEnumerator FishingEnemyMinimumCoroutine(StageEnemyStatus obj,Vector2 Power,float Frame,float DownerFrame,int ID,HandlerINT Finish)
	{
		// Waits one frame, then starts the shared flight and returns at once; Finish fires from
		// the flight callback with this ID.
		yield return 0;
		
		StartCoroutine(FishingEnemyObjCoroutine(obj,Power,Frame,DownerFrame,new Vector3(1,1,1),ID,delegate(int a) {
			Finish.Invoke(ID);
		}));
		
	}
	
	private IEnumerator FishingEnemyMaximumCoroutine(StageEnemyStatus obj,float deg,Vector2 Power,float Frame,float DownerFrame,int ID,HandlerINT Finish)
	{
		yield return 0;
		
		//スロー
		bool Slow = true;
		// Slow motion at 1/8 speed for 64 times DesignationFrameMul frames; Slow records whether
		// it is still running so bounce hit stops restore the right scale.
		Time.timeScale = .125f;
		StartCoroutine(WaitFrame((int)(64 * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul()),delegate(){
			Time.timeScale = 1;
			Slow = false;
		}));
		
		//ボスドロップ生成不可にする
		AbstractManager<StageDropManager>.GetInstance().DropTriggerFlg = true;
		
		Vector3 pos = obj.Position;

		float CrushTime = AbstractManager<GameDefineManager>.GetInstance().BossCrushFrame * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul();
		float CrushSpeed = AbstractManager<GameDefineManager>.GetInstance().BossCrushSpeed * AbstractManager<NewGameManager>.GetInstance().DesignationSpeedMul();

		// With Deg from RotatePowerCal this is CrushSpeed along Power, since Deg has y turned down
		// and y is negated back here; with Deg 0 the boss moves straight right.
		Vector2 speed = new Vector2(CrushSpeed * Mathf.Cos(deg),-CrushSpeed * Mathf.Sin(deg));

		float Symbolx = 1f;
		if(speed.x != 0){
			Symbolx = speed.x / Mathf.Abs(speed.x);
		}
		
		float Symboly = 1f;
		if(speed.y != 0){
			Symboly = speed.y / Mathf.Abs(speed.y);
		}

		speed.x = Mathf.Abs(speed.x);
		speed.y = Mathf.Abs(speed.y);

		// Signs are kept apart from the speeds so a bounce flips direction without affecting
		// deceleration; each speed loses speed/CrushTime per frame and reaches zero after
		// CrushTime frames, so 0.3 over 30 frames loses 0.01 each frame.
		Vector2 minusSpeed = new Vector2(speed.x / CrushTime,speed.y / CrushTime);
		bool Shake = false;
		for(float i = 0; i < CrushTime;i += AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale()){
			Shake = false;
			pos.x += speed.x * Symbolx * AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale();
			pos.y += speed.y * Symboly * AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale();
			
			//反射
			if(-3.6f > pos.x){
				pos.x = -3.6f;
				Symbolx *= -1;
				Shake = true;
			} else if(3.6f < pos.x){
				pos.x = 3.6f;
				Symbolx *= -1;
				Shake = true;
			}
			
			//反射
			if(-6.14f > pos.y){
				pos.y = -3.14f;
				Symboly *= -1;
				Shake = true;
			} else if(1.25f < pos.y){
				pos.y = 1.25f;
				Symboly *= -1;
				Shake = true;
			}
			

			speed -= minusSpeed * AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale();

			obj.SetPosition(pos,false);
			if(Shake){
				AbstractManager<CameraManager>.GetInstance().ShakeCamera();
				obj.EnemyGraphicFlash();

				Time.timeScale = 0;
				StartCoroutine(WaitFrame((int)(4 * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul()),delegate(){
					if(Slow){
						Time.timeScale = .125f;
					} else {
						Time.timeScale = 1;
					}

				}));
			}
			yield return 0;

			while(AbstractManager<NewGameManager>.GetInstance().FishingEffectFreeze){
				yield return 0;
			}
		}
		
		// Drop triggering is allowed again once the crush ends.
		AbstractManager<StageDropManager>.GetInstance().DropTriggerFlg = false;

		bool loop = true;
		//終わり
		StartCoroutine(FishingEnemyObjCoroutine(obj,Power,Frame,DownerFrame,new Vector3(.5f,.5f,1f),ID,delegate(int a) {
			Finish.Invoke(ID);
		},delegate(){
			//ボスの爆発をさせる
			AbstractManager<StageDamegeEffectManager>.GetInstance().CreateBossExplosionEffect(pos,obj.Info.Attribute,obj.Info.Size);

			//ドロップを削除する
			AbstractManager<StageDropManager>.GetInstance().AllDropClear();

			AbstractManager<CameraManager>.GetInstance().ShakeCamera();
			loop = false;

			AbstractManager<SoundManager>.GetInstance().PlaySound("SE_ZIP_0126");
		}));
		while(loop){
			yield return 0;
		}
	}
	
	/// <summary>
	/// 座標移動コルーチン
	/// </summary>
	/// <returns>The drop coroutine.</returns>
	/// <param name="obj">Object.</param>
	/// <param name="frame">Frame.</param>
	/// <param name="TarghtPosition">Targht position.</param>
	/// <param name="NEXTInfo">Next move info.</param>
	/// <param name="ID">I.</param>
	/// <param name="Finish">Finish.</param>
	private IEnumerator MoveObjCoroutine(StageDropsObject obj,float frame,Vector2 TarghtPosition,AttackAnimationInfo NEXTInfo,int ID,HandlerINT Finish)
	{
		Vector3 pos = obj.Drop.transform.position;

		StageDropsObject ForwardDObj = null;
		StageEnemyStatus ForwardEObj = null;
		
		//lengthが一フレで移動しなくてはいけない距離
		Vector2 length = TarghtPosition - new Vector2(pos.x,pos.y);
		// Moves in equal steps of length/frame per world frame and is snapped to the target at the
		// end; the loop stops one step early and the snap supplies the last step.
		float count = frame;
		
		//speed
		Vector2 Speed = length / count;
		
		float deg = Mathf.Atan2(length.y,length.x);
		Vector3 rot = obj.Drop.transform.rotation.eulerAngles;

		rot.z = (deg / (Mathf.PI * 2)) * 360f ;
		rot.z -= 90f;
		obj.Drop.transform.rotation = Quaternion.Euler(rot);
		
		//NEXTInfoがNullなら攻撃の線を消す
		if(NEXTInfo != null)
		{
			// The next slot's touch type decides whether the needle aims at a drop or an enemy;
			// with no next slot, the front drop of the train, the needle is hidden.
			if(TouchList[NEXTInfo.ID].TouchType == 0)
			{
				ForwardDObj = AbstractManager<StageDropManager>.GetInstance().GetDropStatus(NEXTInfo.StoneID);
			} else {
				ForwardEObj = En_Controller.GetEnemyStatus(NEXTInfo.StoneID);
			}
		} else {
			obj.SetNeedleOff();
		}

		if(ForwardDObj != null || ForwardEObj != null)
		{
			// The needle is re-aimed every frame because the target may be moving too.
			obj.SetNeedleOn(ForwardLengthDeg(ForwardDObj,ForwardEObj,pos));
		}
		
		for(float i = 0; i < count - 1f;i += AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale()){
			pos.x += Speed.x * AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale();
			pos.y += Speed.y * AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale();

			obj.Drop.transform.position = pos;

			//次のパワー発生対象に向けて攻撃の線を更新する
			if(ForwardDObj != null || ForwardEObj != null)
			{
				obj.SetNeedleOn(ForwardLengthDeg(ForwardDObj,ForwardEObj,pos));
			}
			
			yield return 0;
			
			while(AbstractManager<NewGameManager>.GetInstance().FishingEffectFreeze){
				yield return 0;
			}
		}
		
		pos.x = TarghtPosition.x;
		pos.y = TarghtPosition.y;
		obj.Drop.transform.position = pos;

		//次のパワー発生対象に向けて攻撃の線を更新する
		if(ForwardDObj != null || ForwardEObj != null)
		{
			obj.SetNeedleOn(ForwardLengthDeg(ForwardDObj,ForwardEObj,pos));
		}
		
		Finish.Invoke(ID);
	}
	
	//次のパワー発生対象への角度を求める
	private float ForwardLengthDeg(StageDropsObject ForwardDObj,StageEnemyStatus ForwardEObj,Vector3 pos)
	{
		float deg;
		Vector3 nextLength;
		if(ForwardDObj != null){
			nextLength = ForwardDObj.Drop.transform.position - pos;
		} else {
			nextLength = ForwardEObj.Position - pos;
		}
		
		// Degrees minus 90, the same convention as drop rotation, so 0 means the target is
		// straight up.
		deg = Mathf.Atan2(nextLength.y,nextLength.x);
		deg = ((deg / (Mathf.PI * 2)) * 360f) - 90f;
		
		return deg;
	}
	
	/// <summary>
	/// Enemy移動コルーチン
	/// </summary>
	/// <returns>The enemy coroutine.</returns>
	/// <param name="obj">キャラクターオブジェクト</param>
	/// <param name="frame">フレーム</param>
	/// <param name="TarghtPosition">ターゲット位置</param>
	/// <param name="NEXTInfo">次の移動情報</param>
	/// <param name="ID">ID</param>
	/// <param name="Finish">Finish.</param>
	private IEnumerator MoveEnemyCoroutine(StageEnemyStatus obj,float frame,Vector2 TarghtPosition,AttackAnimationInfo NEXTInfo,int ID,HandlerINT Finish)
	{
		Vector3 pos = obj.Position;
		StageDropsObject ForwardDObj = null;
		StageEnemyStatus ForwardEObj = null;

		//lengthが一フレで移動しなくてはいけない距離
		Vector2 length = TarghtPosition - new Vector2(pos.x,pos.y);
		float count = frame;

		//speed
		Vector2 Speed = length / count;
		
		if(NEXTInfo != null)
		{
			if(TouchList[NEXTInfo.ID].TouchType == 0)
			{
				ForwardDObj = AbstractManager<StageDropManager>.GetInstance().GetDropStatus(NEXTInfo.StoneID);
			} else {
				ForwardEObj = En_Controller.GetEnemyStatus(NEXTInfo.StoneID);
			}
		}

		//移動開始時にパワー発生対象がドロップなのかエネミーか判定
		if(ForwardDObj != null || ForwardEObj != null)
		{
			obj.SetNeedleOn(ForwardLengthDeg(ForwardDObj,ForwardEObj,pos));
		}

		for(float i = 0; i < count;i += AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale()){
			pos.x += Speed.x * AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale();
			pos.y += Speed.y * AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale();
			
			obj.SetPosition(pos,false);

			if(ForwardDObj == null && ForwardEObj != null)
			{
			}

			yield return 0;

			while(AbstractManager<NewGameManager>.GetInstance().FishingEffectFreeze){
				yield return 0;
			}
		}
		
		pos.x = TarghtPosition.x;
		pos.y = TarghtPosition.y;
		
		obj.SetPosition(pos,false);

		//End
		if(ForwardDObj == null && ForwardEObj != null)
		{
		}

		Finish.Invoke(ID);
	}


	/// <summary>
	/// Jump the monster for enemy.
	/// </summary>
	/// <returns>The monster for enemy.</returns>
	/// <param name="objs">Objects.</param>
	/// <param name="StartFrame">Start frame.</param>
	/// <param name="StartFirstFrame">Start first frame.</param>
	/// <param name="togetherFrame">Together frame.</param>
	/// <param name="targetJumpSpeed">Target jump speed.</param>
	/// <param name="DashSpeed">Dash speed.</param>
	/// <param name="ReturnFrame">Return frame.</param>
	/// <param name="addMoveLength">Add move length.</param>
	/// <param name="TouchInfos">Touch infos.</param>
	/// <param name="Finish">Finish.</param>
	private IEnumerator JumpMonsterForEnemy(StageMonsterInfo[] objs
	                                        ,float StartFrame,float StartFirstFrame
	                                        ,float togetherFrame
	                                        ,float targetJumpSpeed,float DashSpeed
	                                        ,float ReturnFrame,float addMoveLength
	                                        ,List<TouchColliderInfo> TouchInfos
	                                        ,Handler Finish)
	{
		Vector3[] InitPos = new Vector3[objs.Length];
		// The meeting point lies above the first touched cell, at PlayerJumpEnemyMeetingPointY.
		Vector3 TPosition = new Vector3(TouchInfos[0].Position.x,AbstractManager<GameDefineManager>.GetInstance().PlayerJumpEnemyMeetingPointY,0);
		bool[] loopFlg1 = new bool[objs.Length];
		bool[] loopFlg2 = new bool[objs.Length];
		
		for(int i = 0; i < InitPos.Length; i++){
			InitPos[i] = objs[i].NowPosition;
		}
		
		//ヒモ尻尾を作る
		AbstractManager<FishingLineManager>.GetInstance().SetPosition(objs[0].MonsterFrame_Attack.transform.position);
		
		for(int i = 0; i < objs.Length;i++){
			loopFlg1[i] = true;
			loopFlg2[i] = true;
			// Each monster reports twice: Finish1 after its passes through the chain, Finish2
			// after flying home, which also puts it back at its start position. Only the last
			// monster is flagged lastObj, which sets needles and starts the drop swaps.
			StartCoroutine(JumpMonster(objs[i],i,togetherFrame,targetJumpSpeed,DashSpeed,ReturnFrame,TPosition,TouchInfos,i == objs.Length - 1,addMoveLength,delegate(int id) {
				loopFlg1[id] = false;
			},delegate(int id) {
				loopFlg2[id] = false;
				objs[id].SetPosition(InitPos[id]);
				
				if(id == 0){
				}
			}));
			
			//リール位置登録
			if(i == 0){
				// The fishing line's end object is parented to the first monster so the line
				// follows it.
				GameObject obj = AbstractManager<FishingLineManager>.GetInstance().GetEndObj();
				obj.transform.parent = objs[i].MonsterFrame_Attack.transform;
				obj.transform.localPosition = Vector3.zero;
				
			}
			
			float frame = 0;
			float SFrame = StartFrame;
			// Monsters start staggered: StartFirstFrame after the first, StartFrame after each
			// later one.
			if(i == 0){
				SFrame = StartFirstFrame;
			}
			
			while(frame < SFrame){
				yield return 0;
				while(AbstractManager<NewGameManager>.GetInstance().FishingEffectFreeze){
					yield return 0;
				}
				frame += AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale();
			}
		}
		
		bool loop = false;
		
		while(true){
			loop = false;
			for(int i = 0; i < loopFlg1.Length;i++){
				if(loopFlg1[i]){
					loop = true;
				}
			}
			
			if(!loop){
				break;
			}
			
			yield return 0;
			
			while(AbstractManager<NewGameManager>.GetInstance().FishingEffectFreeze){
				yield return 0;
			}
		}
		
		// Finish fires between the two waits, so the caller resumes while monsters are still
		// flying home.
		Finish.Invoke();
		
		while(true){
			loop = false;
			for(int i = 0; i < loopFlg2.Length;i++){
				if(loopFlg2[i]){
					loop = true;
				}
			}
			
			if(!loop){
				break;
			}
			
			yield return 0;
			
			while(AbstractManager<NewGameManager>.GetInstance().FishingEffectFreeze){
				yield return 0;
			}
		}
		
		//アタックモードからもう一回アタックできるように
		AbstractManager<StagePlayerMonsterManager>.GetInstance().GetAttackUnit().m_statusInfo.SetActive(true);
	}
	
	/// <summary>
	/// 単体ジャンプ
	/// </summary>
	/// <returns>The monster.</returns>
	/// <param name="obj">Object.</param>
	/// <param name="ID">I.</param>
	/// <param name="togetherFrame">Together frame.</param>
	/// <param name="targetJumpSpeed">Target jump speed.</param>
	/// <param name="DashSpeed">Dash speed.</param>
	/// <param name="ReturnFrame">Return frame.</param>
	/// <param name="TogetherPoint">Together point.</param>
	/// <param name="TouchInfos">Touch infos.</param>
	/// <param name="lastObj">Last object.</param>
	/// <param name="addMoveLength">Add move length.</param>
	/// <param name="Finish1">Finish1.</param>
	/// <param name="Finish2">Finish2.</param>
	private IEnumerator JumpMonster(StageMonsterInfo obj,int ID,float togetherFrame,float targetJumpSpeed,float DashSpeed,float ReturnFrame,Vector3 TogetherPoint,List<TouchColliderInfo>TouchInfos,bool lastObj,float addMoveLength,HandlerINT Finish1, HandlerINT Finish2)
	{
		Vector3 InitPos = obj.NowPosition;
		
		//集合位置に移動
		Vector3 pos = obj.NowPosition;
		Vector3 plus = TogetherPoint - pos;
		plus /= togetherFrame;
		for(float i = 0; i < togetherFrame;i += AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale()){
			pos.x += plus.x * AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale();
			// The y step is positive for the first half of togetherFrame and negative for the
			// second, giving a hop; the position is snapped to the meeting point afterwards.
			pos.y += plus.y * 2 * ((togetherFrame / 2 - i) / togetherFrame) * AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale();
			
			obj.SetPosition(pos);
			obj.SetAttackPositionZ(AbstractManager<DepthManager>.GetInstance().FishingUp_MITAMADrop);
			
			yield return 0;
			
			while(AbstractManager<NewGameManager>.GetInstance().FishingEffectFreeze){
				yield return 0;
			}
		}
		
		pos.x = TogetherPoint.x;
		pos.y = TogetherPoint.y;
		obj.SetPosition(pos);
		
		Vector3 TarghtPoint = (Vector3)TouchInfos[0].Position;
		plus = TarghtPoint - pos;
		
		float distance = Vector2.Distance(new Vector2(TarghtPoint.x,TarghtPoint.y),new Vector2(pos.x,pos.y));
		// Frames are distance divided by speed, so the jump runs at a fixed speed rather than in a
		// fixed time.
		float targetJumpFrame = distance / targetJumpSpeed;
		// Angles here use atan2(x, y), measured from +y; the sprite rotation is 360 minus that
		// angle in degrees.
		float deg = Mathf.Atan2(plus.x,plus.y);
		
		Vector3 StartPos = pos;
		
		plus.x = Mathf.Sin(deg) * targetJumpSpeed;
		plus.y = Mathf.Cos(deg) * targetJumpSpeed;
		
		obj.MonsterFrame_Attack.transform.localRotation = Quaternion.Euler(new Vector3(0,0,360f - ((deg / (Mathf.PI * 2)) * 360f)));
		
		for(float i = 0; i < targetJumpFrame;i += AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale()){
			pos.x = StartPos.x + plus.x * i;
			pos.y = StartPos.y + plus.y * i;
			
			obj.SetPosition(pos);
			
			yield return 0;
			
			while(AbstractManager<NewGameManager>.GetInstance().FishingEffectFreeze){
				yield return 0;
			}
		}
		
		pos.x = TarghtPoint.x;
		pos.y = TarghtPoint.y;
		
		obj.SetPosition(pos);
		
		Coroutine MoveStoneCoroutine = null;
		
		//攻撃開始
		for(int j = 1; j < TouchInfos.Count; j++){
			
			TarghtPoint = (Vector3)TouchInfos[j].Position;

			plus = TarghtPoint - pos;
			
			distance = Vector2.Distance(new Vector2(TarghtPoint.x,TarghtPoint.y),new Vector2(pos.x,pos.y));
			float DashFrame = distance / DashSpeed;
			
			deg = Mathf.Atan2(plus.x,plus.y);
			
			plus.x = Mathf.Sin(deg) * DashSpeed;
			plus.y = Mathf.Cos(deg) * DashSpeed;
			
			obj.MonsterFrame_Attack.transform.localRotation = Quaternion.Euler(new Vector3(0,0,360f - ((deg / (Mathf.PI * 2)) * 360f)));
			
			// A step counts as horizontal when |x| is within 0.01 of full speed; those pick the
			// right or left fishing animation, any other step the plain one.
			if(Mathf.Abs(plus.x) >= DashSpeed - .01f){
				if(plus.x > 0){
					AbstractManager<StagePlayerManager>.GetInstance().PlayerAnimationPlay(PlayerController.PlayerAnimationName.fish_r);
				} else {
					AbstractManager<StagePlayerManager>.GetInstance().PlayerAnimationPlay(PlayerController.PlayerAnimationName.fish_l);
				}
			} else {
				AbstractManager<StagePlayerManager>.GetInstance().PlayerAnimationPlay(PlayerController.PlayerAnimationName.fish);
			}
			
			for(float i = 0; i < DashFrame; i += AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale()){
				pos.x += plus.x * AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale();
				pos.y += plus.y * AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale();
				
				obj.SetPosition(pos);
				
				yield return 0;
				
				while(AbstractManager<NewGameManager>.GetInstance().FishingEffectFreeze){
					yield return 0;
				}
			}
			
			// Only the last monster marks the cell it just left: a drop there gets a needle
			// towards this cell and grows, and MoveStoneChenge restarts for index j after stopping
			// the previous run.
			if(lastObj){
				Vector3 length = (Vector3)(TouchInfos[j].Position - TouchInfos[j - 1].Position);
				deg = Mathf.Atan2(length.y,length.x);
				deg = ((deg / (Mathf.PI * 2)) * 360f) - 90f;
				
				if(TouchInfos[j - 1].TouchType == 0){
					AbstractManager<StageDropManager>.GetInstance().GetDropStatus(TouchInfos[j - 1].TouchID).SetNeedleOn(deg);
					// 釣ったストーンのサイズを変更
					AbstractManager<StageDropManager>.GetInstance().GetDropStatus(TouchInfos[j - 1].TouchID).DropExpansion();
                    
					AbstractManager<SoundManager>.GetInstance().PlaySound("SE_ZIP_0102");
                }
				
				//キャラクターが立ち寄ったストーンのタイプを変化させる
				if (MoveStoneCoroutine != null)
				{
					StopCoroutine(MoveStoneCoroutine);
					MoveStoneCoroutine = null;
				}
				MoveStoneCoroutine = StartCoroutine(MoveStoneChenge(j,DashFrame));
			}
			
			pos.x = TarghtPoint.x;
			pos.y = TarghtPoint.y;
			obj.SetPosition(pos);
		}
		
		// Finish1 fires before the final thrust and the flights home.
		Finish1.Invoke(ID);
		
		float angle = Mathf.Atan2(plus.x,plus.y);
		TarghtPoint = pos;
		TarghtPoint.x += addMoveLength * Mathf.Sin(angle);   
		TarghtPoint.y += addMoveLength * Mathf.Cos(angle);
		
		distance = Vector2.Distance(Vector2.zero,(Vector2)plus);
		// The final thrust continues along the last dash for addMoveLength at dash speed, so its
		// frame count is addMoveLength divided by DashSpeed.
		float addMoveFrame = addMoveLength / distance;
		obj.MonsterFrame_Attack.transform.localRotation = Quaternion.Euler(new Vector3(0,0,360f - ((angle / (Mathf.PI * 2)) * 360f)));
		
		//最後のひと突き 
		StartPos = pos;
		for(float i = 0; i < addMoveFrame; i += AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale()){
			pos.x = StartPos.x + plus.x * i;
			pos.y = StartPos.y + plus.y * i;
			
			obj.SetPosition(pos);
			
			yield return 0;
			
			while(AbstractManager<NewGameManager>.GetInstance().FishingEffectFreeze){
				yield return 0;
			}
		}
		
		pos.x = TarghtPoint.x;
		pos.y = TarghtPoint.y;
		
		TarghtPoint = InitPos;
		// The flight home goes first to the start x at height 7, then down to the exact start
		// position over another ReturnFrame.
		TarghtPoint.y = 7f;
		
		plus = TarghtPoint - pos;
		plus /= ReturnFrame;
		
		deg = Mathf.Atan2(plus.x,plus.y);
		
		obj.MonsterFrame_Attack.transform.localRotation = Quaternion.Euler(new Vector3(0,0,360f - ((deg / (Mathf.PI * 2)) * 360f)));
		StartPos = pos;
		for(float i = 0; i < ReturnFrame;i += AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale()){
			pos.x = StartPos.x + plus.x * i;
			pos.y = StartPos.y + plus.y * i;
			
			obj.SetPosition(pos);
			
			yield return 0;
			
			while(AbstractManager<NewGameManager>.GetInstance().FishingEffectFreeze){
				yield return 0;
			}
		}
		
		pos.x = TarghtPoint.x;
		pos.y = TarghtPoint.y;
		
		obj.SetPosition(pos);
		obj.MonsterFrame_Attack.transform.localRotation = Quaternion.Euler(Vector3.zero);
		
		TarghtPoint = InitPos;
		plus = TarghtPoint - pos;
		plus /= ReturnFrame;
		
		for(float i = 0; i < ReturnFrame;i += AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale()){
			pos.x += plus.x * AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale();
			pos.y += plus.y * AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale();
			
			obj.SetPosition(pos);
			
			yield return 0;
			
			while(AbstractManager<NewGameManager>.GetInstance().FishingEffectFreeze){
				yield return 0;
			}
		}
		
		pos.x = TarghtPoint.x;
		pos.y = TarghtPoint.y;
		obj.SetPosition(pos);
		
		obj.SetAttackPositionZ(AbstractManager<DepthManager>.GetInstance().PlayerMonsterDepth);
		
		Finish2.Invoke(ID);
	}
	
	/// <summary>
	/// ストーン属性変化時のコルーチン
	/// </summary>
	private IEnumerator MoveStoneChenge(int NowTouchID, float DashFrame)
	{
		// Stops every enemy slide still running from the previous step before starting new ones.
		if(MoveStoneChengeCoroutine != null)
		{
			for(int i = 0; i < MoveStoneChengeCoroutine.Count; i++)
			{
				if(MoveStoneChengeCoroutine[i] != null)
				{
					StopCoroutine(MoveStoneChengeCoroutine[i]);
					MoveStoneChengeCoroutine[i] = null;
				}
			}
			MoveStoneChengeCoroutine.Clear();
			MoveStoneChengeCoroutine = null;
		}
		
		MoveStoneChengeCoroutine = new List<Coroutine>();
		List<bool> loop = new List<bool>();
		int MoveStoneID = -1;	//キャラクタに近づけるストーンのID情報
		
		// Walks pairs (k-1, k) from k = NowTouchID downwards: when a small enemy sits just before
		// a drop, the enemy slides to the drop's cell and the entries swap, so the drop moves one
		// place back and may swap again. With drop, enemy, enemy, drop and NowTouchID 3, pairs 2-3
		// then 1-2 swap, giving drop, drop, enemy, enemy and MoveStoneID 1.
		for(int i = 0; i <= NowTouchID - 1; i++)
		{
			if(NowTouchID - 1 - i >= 0
			   && AttackTouchList[NowTouchID - 1 - i].TouchType != 0
			   && AttackTouchList[NowTouchID - 1 - i].size == 0
			   && AttackTouchList[NowTouchID - i].TouchType == 0
			   )
			{
				loop.Add(true);
				MoveStoneChengeCoroutine.Add(StartCoroutine(MoveStoneChengeEnemy(AttackTouchList[NowTouchID - 1 - i].TouchID,DashFrame
				                                                      ,AttackTouchList[NowTouchID - 1 - i].Position
				                                                      ,AttackTouchList[NowTouchID - i].Position
				                                                      ,loop.Count - 1
				                                                      ,delegate(int a) {
					loop[a] = false;
				})));
				TouchColliderInfo collinfo = AttackTouchList[NowTouchID - i];
				AttackTouchList[NowTouchID - i] = AttackTouchList[NowTouchID - 1 - i];
				AttackTouchList[NowTouchID - 1 - i] = collinfo;

				//作る前に所持データを渡す
				int line = collinfo.Line;
				int lane = collinfo.Lane;
				Vector2 pos = collinfo.Position;

				// Entries are swapped but positions swapped back, so each index keeps its cell:
				// index k-1 now holds the drop at the enemy's old cell and k holds the enemy at
				// the drop's cell.
				AttackTouchList[NowTouchID - 1 - i].SetPosition(AttackTouchList[NowTouchID - i].Line,AttackTouchList[NowTouchID - i].Lane,AttackTouchList[NowTouchID - i].Position);
				AttackTouchList[NowTouchID - i].SetPosition(line,lane,pos);

				//キャラクターに近づけるドロップはこっち
				MoveStoneID = NowTouchID - 1 - i;
			}
		}
		
		// The drop that ended furthest back is put on its new cell at once and its needle aimed at
		// the next entry.
		if(MoveStoneID != -1) {
			StageDropsObject status = AbstractManager<StageDropManager>.GetInstance().GetDropStatus(AttackTouchList[MoveStoneID].TouchID);
			
			Vector3 p = status.Drop.transform.position;
			
			p.x = AttackTouchList[MoveStoneID].Position.x ;
			p.y = AttackTouchList[MoveStoneID].Position.y ;
			
			status.Drop.transform.position = p;
			
			Vector3 length = (Vector3)(AttackTouchList[MoveStoneID + 1].Position - AttackTouchList[MoveStoneID].Position);
			
			float deg = Mathf.Atan2(length.y,length.x);
			
			deg = ((deg / (Mathf.PI * 2)) * 360f) - 90f;
			
			status.SetNeedleOn(deg);

		}
		
		// The coroutine ends only after every slide it started has reported.
		bool end = true;
		while(true){
			end = true;
			for(int i = 0; i < loop.Count;i++){
				if(loop[i]){
					end = false;
				}
			}
			
			if(end){
				break;
			}
			
			yield return 0;
			
			while(AbstractManager<NewGameManager>.GetInstance().FishingEffectFreeze){
				yield return 0;
			}
		}
	}
	
	/// <summary>
	/// エネミー移動コルーチン
	/// </summary>
	private IEnumerator MoveStoneChengeEnemy(int EnemyID,float dashFrame,Vector3 startpos,Vector3 targhtpos,int CoroutineID,HandlerINT Finish)
	{
		StageEnemyStatus status = En_Controller.GetEnemyStatus(EnemyID);
		
		Vector3 length = targhtpos - startpos;
		// Moves from startpos to targhtpos in dashFrame equal steps, matching the monster's dash
		// time on the same segment, then snaps to the target.
		length /= dashFrame;
		
		Vector3 p = status.Position;
		
		p.x = startpos.x;
		p.y = startpos.y;

		for(float i = 0; i < dashFrame; i += AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale()){
			p.x += length.x * AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale();
			p.y += length.y * AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale();
			
			status.SetPosition(p,false);
			
			yield return 0;
			
			while(AbstractManager<NewGameManager>.GetInstance().FishingEffectFreeze){
				yield return 0;
			}
		}
		
		status.SetPosition(targhtpos,false);
		
		Finish.Invoke(CoroutineID);
	}
	/// <summary>
	/// ストーン移動コルーチン
	/// </summary>
	private IEnumerator MoveStoneChengeStone(int StoneID,float dashFrame,Vector3 startpos,Vector3 targhtpos,int CoroutineID,HandlerINT Finish)
	{
		StageDropsObject status = AbstractManager<StageDropManager>.GetInstance().GetDropStatus(StoneID);
		
		Vector3 length = targhtpos - startpos;
		// Same linear slide as MoveStoneChengeEnemy, applied to a drop object.
		length /= dashFrame;
		
		Vector3 p = status.Drop.transform.position;
		
		p.x = startpos.x;
		p.y = startpos.y;
		
		for(float i = 0; i < dashFrame; i += AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale()){
			p.x += length.x * AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale();
			p.y += length.y * AbstractManager<NewGameManager>.GetInstance().GetWorldFrameRateScale();
			
			status.Drop.transform.position = p;
			
			yield return 0;
			
			while(AbstractManager<NewGameManager>.GetInstance().FishingEffectFreeze){
				yield return 0;
			}
		}
		
		p.x = targhtpos.x;
		p.y = targhtpos.y;
		
		status.Drop.transform.position = p;
		
		Finish.Invoke(CoroutineID);
	}
	
	/// <summary>
	/// ドロップまたはエネミーのボタンを押されたら、ボタンアドなどに渡して、その状況によってラインの描画、ドロップを明るくするを行う
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="id">Identifier.</param>
	private void ButtonDown(int type,int id)
	{
		//フラグに合わせて更新できるか
		if(!ButtonAddUpdate){
			// Input is ignored while buttons are off, an attack is animating, drops are moving or
			// an attack effect plays; checking these first keeps TouchList unchanged during an
			// attack.
			return;	
		}
		//攻撃モードかどうか
		if(AttackAnimationFlg){
			return;
		}
		//ドロップの挙動が終わっているかどうか
		if(AbstractManager<StageDropManager>.GetInstance().DropAnimationCheck()){
			return;
		}
		//攻撃エフェクト中ではないか
		if(AbstractManager<NewGameManager>.GetInstance().AttackEffectFlg){
			return;
		}
		
		//ドロップまたはエネミーならば
		if(type == 0 || TypeCheckEnemy(type)){
			//ボタンの状態チェック
			switch(CheckTouch(type,id)){
				//さっき通ってないところをさわったら
				case TouchReaction.Add:
					//タッチ最初でパワー管理開始と豚さん演出を行う
					if(TouchList.Count == 0){
						// The first accepted touch starts the player touch and shows the power
						// gauge.
						StartPlayerTouch();
						AbstractManager<BufferDirectionEffectManager>.GetInstance().OnPowerGage();
					}

					//ドロップだったら
					if(type == 0){
						//ドロップの場合、ステータスを取ってくる
						StageDropsObject status = AbstractManager<StageDropManager>.GetInstance().GetDropStatus(id);
						
						//通過ドロップ情報リストに登録
						TouchList.Add(new TouchColliderInfo(type,id,status));
						
						//さわり音
						int handle = AbstractManager<SoundManager>.GetInstance().PlaySound("SE_ZIP_0101");
						float SpeedPitchDefine = 10f;
						float minusPitch = 2.4f;
						// Pitch rises 0.1 per entry and caps at 2.4: 5 entries give 1.5, 14 or
						// more give 2.4.
						float pitch = 1 + TouchList.Count / SpeedPitchDefine;
						
						if(pitch > minusPitch){
							pitch = minusPitch;
						}
						AbstractManager<SoundManager>.GetInstance().SetPitch(handle,pitch);
						
						//ドロップ更新
						TouchUpdated = true;
						
						//ドロップ制御パーティクル演出
						CreateEnergyEffect(status);
					//エネミーだったら
					} else {
						StageEnemyStatus status = En_Controller.GetEnemyStatus(id);
						
						//通過ドロップ情報リストに登録
						TouchList.Add(new TouchColliderInfo(type,id,status));
						
						//ドロップ更新
						TouchUpdated = true;
						
						//エネミー側の処理
						En_Controller.GetEnemyStatus(id).ToucAction();
						
						En_Controller.GetEnemyStatus(id).SetEnableAddColor();
						
						AbstractManager<SoundManager>.GetInstance().PlaySound("SE_ZIP_0134");
					}
					
					// フィーバースキル3用処理中!!
					if(IsInFeverSkill3()){
						//==== スキル3:三つ以上消して発動 スキル中処理＝タッチ情報加算 ====
						AddFeverSkill3Touch(TouchList);
					}
					
					//消した数集計
					{
						// Bomb targets, combo, predicted damage and the line are all recomputed
						// from the whole chain after each change.
						AbstractManager<BomSkillManager>.GetInstance().CheckBomSkill(TouchList.ToArray());	// チェック済みか
					}
					int cmbCount = GetComboCount();
					
					//攻防を整理する
					Vector3	prevPos;
					if(type == 0){
						StageDropsObject status = AbstractManager<StageDropManager>.GetInstance().GetDropStatus(id);
						prevPos = AbstractManager<DropFactory>.GetInstance().GetPosition(status.Line,status.Lane);
					} else {
						StageEnemyStatus status = En_Controller.GetEnemyStatus(id);
						prevPos = AbstractManager<DropFactory>.GetInstance().GetPosition(status.NowLine,status.NowLane);
					}
					
						// Predicted damage is main plus sub from CalcExpectedAttack, shown at the
						// attack unit's position with the unit's attribute.
						int	attr = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetAttackUnit().mainParam.attr;
						// ダメージ予測を行う（本当にダメージが通るかどうかは、判定して実行する）
						AbstractManager<StageDamegeEffectManager>.GetInstance().CreateFutureCombo(cmbCount,prevPos);
						
						int mainAttack, subAttack;
						AbstractManager<StagePlayerManager>.GetInstance().CalcExpectedAttack(TouchList.ToArray(),out mainAttack, out subAttack);
						AbstractManager<StageDamegeEffectManager>.GetInstance().CreateFutureDamege(mainAttack + subAttack
							,AbstractManager<StagePlayerMonsterManager>.GetInstance().GetAttackUnit().AttackObject.transform.position
						                                                           ,attr
						                                                           ,8f,0.1f);
						
						// パワーゲージ更新
						AbstractManager<BufferDirectionEffectManager>.GetInstance().SetPowerGage(mainAttack + subAttack);
						
						//線の書き直し
						LineLender();
				break;
				
				//何にもしない
				case TouchReaction.None:
				break;
				
				//スタートからの道を戻る場合
				case TouchReaction.Return:
				
				//現在のタッチ情報リストから一つ前のタッチ情報と同じだったら削除し、ドロップを明るくするメソッドを呼ぶ
				ReturnTouchID(type,id);		// <--- フィーバー係数-1
				
				//戻り音
				AbstractManager<SoundManager>.GetInstance().PlaySound("SE_ZIP_0103");
				
				//ドロップ更新
				TouchUpdated = true;

				// On a backtrack the preview is rebuilt from the shorter chain, or removed when no
				// drops remain.
				AbstractManager<BomSkillManager>.GetInstance().CheckBomSkill(TouchList.ToArray());	// チェック済みか
				
				//戻った後のコンボ数を取得しておく
				cmbCount = GetComboCount();
				
				
				if(type == 0){
					StageDropsObject status = AbstractManager<StageDropManager>.GetInstance().GetDropStatus(id);
					prevPos = AbstractManager<DropFactory>.GetInstance().GetPosition(status.Line,status.Lane);
				} else {
					StageEnemyStatus status = En_Controller.GetEnemyStatus(id);
					prevPos = AbstractManager<DropFactory>.GetInstance().GetPosition(status.NowLine,status.NowLane);
				}
				
				// ダメージ予測を行う前に、実際に攻撃が行われるかどうかを確認して、処理を中断させる
				if(cmbCount != 0){
						AbstractManager<StagePlayerManager>.GetInstance().CalcExpectedAttack(TouchList.ToArray(),out mainAttack, out subAttack);
						
						AbstractManager<StageDamegeEffectManager>.GetInstance().CreateFutureCombo(cmbCount,prevPos);
						
						attr = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetAttackUnit().mainParam.attr;
						AbstractManager<StageDamegeEffectManager>.GetInstance().CreateFutureDamege(mainAttack + subAttack
							,AbstractManager<StagePlayerMonsterManager>.GetInstance().GetAttackUnit().AttackObject.transform.position
						                                                           ,attr
						                                                           ,8f,0);
						
						AbstractManager<BufferDirectionEffectManager>.GetInstance().SetPowerGage(mainAttack + subAttack);
				} else {
					// ダメージ予測が必要がない場合は、ダメージ予測を消去しておく
					AbstractManager<StageDamegeEffectManager>.GetInstance().DisableFutureCombo();
					AbstractManager<StageDamegeEffectManager>.GetInstance().DisableFutureDamege();
				}
				
				break;
			}
		}
	}
	
	/// <summary>
	/// ドロップ消去時コンボ演出用ドロップ制御パーティクルラインドロップ(雛形)
	/// </summary>
	/// <param name="dropobject">Dropobject.</param>
	private void CreateEnergyEffect(StageDropsObject dropobject)
	{
		DropFactory.DropColor dropColor = dropobject.thisColor;
		int cnt = 1;
		// One energy ball per player unit sharing the drop's colour; cnt is replaced by the unit
		// count, so no matching unit means no ball.
		int[] unitIdx = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetSameColorUnitCount(dropColor);
		cnt = unitIdx.Length;
		for(int i=0; i<cnt; ++i){
			Vector3 worldPos = AbstractManager<StagePlayerMonsterManager>.GetInstance().GetPlayerMonsterByUnitID(unitIdx[i]).Object.transform.position;
			AbstractManager<EffectPlayerMonsterManager>.GetInstance().CreateEnergyBoll(dropColor, worldPos,unitIdx[i]);
		}
	}
	
	/// <summary>
	/// 今何コンボしているかのカウント(ドロップのみ)
	/// </summary>
	/// <returns>The combo count.</returns>
	private int GetComboCount()
	{
		//タッチがない場合
		if(TouchList.Count <= 0){
			return 0;
		}
		
		//コンボ数取得
		int combCnt = 0;
		// Counts drop entries only: drop, drop, enemy, drop gives 3.
		for(int i = 0; i < TouchList.Count; i++){
			if(TouchList[i].TouchType == 0){
				combCnt++;
			}
		}
		
		return combCnt;
	}
	
	/// <summary>
	/// ボタンアドで使用するタッチのチェック
	/// </summary>
	/// <returns>The touch.</returns>
	/// <param name="type">Type.</param>
	/// <param name="id">Identifier.</param>
	private TouchReaction CheckTouch(int type,int id)
	{
		// Decides Add, Return or None for a touched cell: it reads the cell's line, lane, colour
		// and type, rejects duplicates except a step back onto the second-to-last entry, applies
		// the colour rules, then requires adjacency to the last entry and refuses anything after a
		// large enemy.
		int Line = 0,Lane = 0;
		DropFactory.DropColor Color = DropFactory.DropColor.None;
		DropFactory.StoneType cType = DropFactory.StoneType.Normal;
		
		//エネミーなら
		if(TypeCheckEnemy(type)){
			
			// A chain can never start with an enemy.
			if(TouchList.Count == 0){
				return TouchReaction.None;
			}
			
			StageEnemyStatus status = En_Controller.GetEnemyStatus(id);
			
			// The type minus one selects which of the enemy's positions this touch refers to.
			Vector2 enemyLaPos = status.GetPosition(type - 1);
			
			Line = (int)enemyLaPos.y;
			Lane = (int)enemyLaPos.x;
			Color = DropFactory.DropColor.Enemy;
			cType = DropFactory.StoneType.Normal;
			
		//ドロップなら
		} else {
			//壁とロックは最初のタッチにできない
			bool twoParamFlg = false;
			if(type == 0){
				StageDropsObject staus = AbstractManager<StageDropManager>.GetInstance().GetDropStatus(id);
				// Wall and Lock drops cannot start a chain, and they keep their real colour even
				// during the fever skill 3 allowance.
				if(staus.crntType == DropFactory.StoneType.Wall || staus.crntType == DropFactory.StoneType.Lock){
					twoParamFlg = true;
					if(TouchList.Count == 0){
						return TouchReaction.None;
					}
					Line = staus.Line;
					Lane = staus.Lane;
					Color = staus.thisColor;
					cType = staus.crntType;
				}
			}
			if(!twoParamFlg){
				StageDropsObject status = AbstractManager<StageDropManager>.GetInstance().GetDropStatus(id);
				Line = status.Line;
				Lane = status.Lane;
				Color = status.thisColor;
				cType = status.crntType;
				
				// フィーバースキル3の特別処理
				if(IsEnableFeverSkill3Touch())
				{
					// With the fever skill 3 allowance any normal drop joins as if rainbow;
					// AddFeverSkill3Touch then charges mismatches against the counter.
					Color = DropFactory.DropColor.RainBow;	//虹ドロップでのタッチはＯＫ(仕様)
				}
			}
		}
		
		//ドロップが既に存在してるか
		for(int i = 0; i < TouchList.Count; i++){
			if(TouchList[i].TouchID == id && TouchList[i].TouchType == type){
				//一番最後なら
				if(i == TouchList.Count - 1){
					return TouchReaction.None;
				}
				//iの前なら
				if(i == TouchList.Count - 2){
					return TouchReaction.Return;
				}
				return TouchReaction.None;
				
			//同じ敵なら帰る
			} else if(TouchList[i].TouchID == id && TypeCheckEnemy(TouchList[i].TouchType) && TypeCheckEnemy(type)){
				// The same enemy reached through another type counts as already in the chain.
				return TouchReaction.None;
			}
		}
		
		//今つながってるドロップと同じドロップか、虹変化ドロップなら
		if(TouchList.Count > 0){
			// Drop after drop joins when the new cell is rainbow, when the last is rainbow and the
			// new cell is not Wall or Lock, or when both share colour and stone type; a red drop
			// after a red drop of another stone type is refused.
			if(Color != DropFactory.DropColor.Enemy && TouchList[TouchList.Count - 1].Color != DropFactory.DropColor.Enemy){
				TouchReaction can = TouchReaction.None;
				//立ち上げが虹変化オブジェ
				if(Color == DropFactory.DropColor.RainBow){
					can = TouchReaction.Add;
				//前回と同属性
				} else if(TouchList[TouchList.Count - 1].Color == Color){
					//見た目の同色が同タイプならOK
					if(TouchList[TouchList.Count - 1].crntType == cType){
						can = TouchReaction.Add;
					}
				//タッチしているドロップの属性が虹変化オブジェ
				} else if(TouchList[TouchList.Count - 1].Color == DropFactory.DropColor.RainBow){
					//次のドロップが特殊属性（壁とロック）の場合は何もしない
					if(cType == DropFactory.StoneType.Wall || cType == DropFactory.StoneType.Lock){
					} else {
						can = TouchReaction.Add;
					}
				}
				
				//==============
				
				if(can == TouchReaction.None){
					return TouchReaction.None;
				}
			//敵の場合
			} else if(TouchList[TouchList.Count - 1].Color == DropFactory.DropColor.Enemy){
				
				// Drop after enemy: the colour rule compares with the last drop before the enemy,
				// and with no drop in the chain the touch is refused. Enemy after enemy skips the
				// colour checks.
				int beforePos = 0;
				for(int i = TouchList.Count - 1;i >= 0;i--){
					if(TouchList[i].TouchType == 0){
						beforePos = i;
						break;
					}
				}
				
				if(TouchList[beforePos].TouchType != 0){
					return TouchReaction.None;
				}
				
				//次も敵ならここは判定しない
				if(Color != DropFactory.DropColor.Enemy){
					TouchReaction can = TouchReaction.None;
					//ドロップが敵の前のドロップと同じ色だったらつながる
					if(TouchList[beforePos].Color == Color){
						//色が同じでかつタイプが同じならつなぐようにする
						if(TouchList[beforePos].crntType == cType){
							can = TouchReaction.Add;
						}
					//タッチしているドロップの属性が虹変化オブジェ
					} else if(TouchList[beforePos].Color == DropFactory.DropColor.RainBow){
						//次のドロップが特殊属性（壁とロック）の場合は何もしない
						if(cType == DropFactory.StoneType.Wall || cType == DropFactory.StoneType.Lock){
						} else {
							can = TouchReaction.Add;
						}
						//次のドロップが虹変化オブジェ
					} else if(Color == DropFactory.DropColor.RainBow){
						can = TouchReaction.Add;
					}
					
					//==============
					
					if(can == TouchReaction.None){
						return TouchReaction.None;
					}
				}
			}
		}
		
		//今あるドロップとつながってるか
		if(TouchList.Count > 0 && !AbstractManager<StageDropManager>.GetInstance().NextDropCheck(TouchList[TouchList.Count - 1].Line,TouchList[TouchList.Count - 1].Lane,Line,Lane)){
			return TouchReaction.None;
		}
		
		//でかいの入った
		if(TouchList.Count > 0 && TouchList[TouchList.Count - 1].size != 0){
			return TouchReaction.None;
		}
		
		return TouchReaction.Add;
	}
	
	/// <summary>
	/// ドロップIDとタイプからリストから省く番号を探す
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="ID">I.</param>
	private void ReturnTouchID(int type,int ID)
	{
		// Finds the first entry with this ID and type and cuts the chain after it; CheckTouch
		// returns Return only for the second-to-last entry, so one entry is removed.
		for(int i = 0; i < TouchList.Count; i++){
			if(TouchList[i].TouchID == ID && TouchList[i].TouchType == type){
				RemoveTouchPoint(i);
				break;
			}
		}
	}
	
	/// <summary>
	/// リセット
	/// </summary>
	/// <param name="num">Number.</param>
	private void RemoveTouchPoint(int num)
	{
		// Removes entries from the end down to num+1; each removal first refunds the fever skill 3
		// allowance for the pair being undone and clears an enemy's highlight.
		for(int i = TouchList.Count-1; i > num; --i){
			// もし「同じドロップを２こ〜以上」から「異なるドロップを含んだら」攻撃出来ない、を実行したら
			// ここの - フィーバー係数-1が有効となってしまうため、重複して数値が下がらないよう注意しましょう
			if(IsInFeverSkill3()){
				//==== スキル3:三つ以上消して発動 スキル中処理＝タッチ情報加算 ====
				ReturnFeverSkill3Touch1(TouchList);		// 実際に戻ったドロップの要素を減算
			}
			
			if(TouchList[i].TouchType != 0){
				En_Controller.GetEnemyStatus(TouchList[i].TouchID).SetDisableAddColor();
			}
			
			TouchList.RemoveAt(i);
		}
		
		LineLender();
	}
	
	/// <summary>
	/// ルートの線を更新する
	/// </summary>
	private void LineLender()
	{
		//ラインのリセットを行う
		Li_Controller.PositionReset();
		
		//移動に使われたドロップ全部から描く必要がでてきた
		List<int> lineStoneID = new List<int>();
		
		// The line is rebuilt from every entry's position, enemies included, while only drop IDs
		// get the emission effect; with an empty list the line is just reset.
		for(int i = 0; i < TouchList.Count;i++){
			//終了ポイントを座標に直して登録する
			Li_Controller.AddPosition(TouchList[i].Position);
			
			//ドロップだったらID登録
			if(TouchList[i].TouchType == 0){
				lineStoneID.Add(TouchList[i].TouchID);
			}
		}
		
		// ツタのエミッション変化
		AbstractManager<StageDropManager>.GetInstance().SetEmissionActive(lineStoneID.ToArray());
		
		//頂点の変更を行う
		Li_Controller.LineRenderUpdate();
	}
	
	/// <summary>
	/// タイプが敵だったらTrue
	/// </summary>
	/// <param name="type">Type.</param>
	private bool TypeCheckEnemy(int type)
	{
		// Types 1 to 7 are enemies; 0 is a drop, and any other value is neither.
		if(1 <= type && type <= 7){
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// ギミック攻撃演出(敵を針で引っ掛けるドロップ攻撃演出)
	/// </summary>
	/// <param name="Finish">Finish.</param>
	public void StartFishingEnemiesAnimation(Handler Finish)
	{
		//攻撃モード
		AttackAnimationFlg = true;
		
		// Shares AttackAnimationFlg with the normal attack, so touches are refused until this
		// finishes.
		StartCoroutine(FishingEnemiesAnimation(delegate() {
			AttackAnimationFlg = false;
			Finish.Invoke();
		}));
	}

	/// <summary>
	/// 敵を引っ掛けて何かするコルーチン
	/// </summary>
	/// <param name="Finish">Finish.</param>
	private IEnumerator FishingEnemiesAnimation(Handler Finish)
	{
		List<EnemyFishingInfo> FishingEnemyIDList = new List<EnemyFishingInfo>();
		int FishingEnemyCount = 0;
		
		//死んでるエネミーがボスかチェック
		bool LastAttack = false;
		// The first pass only checks whether any dead enemy is a boss; if one is, the second pass
		// fishes every enemy, dead or not.
		for(int i = 0; i < AbstractManager<WavEnemyManager>.GetInstance().GetEnemyCount(); i++){
			int EnemyID = AbstractManager<WavEnemyManager>.GetInstance().GetEnemyStatusByIdx(i).sStatus.EnemyID;
			bool destroy = AbstractManager<WavEnemyManager>.GetInstance().IsEnemyDead(EnemyID);
			
			if(destroy){
				if(En_Controller.GetEnemyStatus(EnemyID).Info.BossAttribute){
					LastAttack = true;
				}
			}
		}
		
		//死んでるエネミーを一体ずつ確認する
		for(int i = 0; i < AbstractManager<WavEnemyManager>.GetInstance().GetEnemyCount(); i++){
			//エネミーのIDを取得してから確認を行う
			int EnemyID = AbstractManager<WavEnemyManager>.GetInstance().GetEnemyStatusByIdx(i).sStatus.EnemyID;
			bool destroy = AbstractManager<WavEnemyManager>.GetInstance().IsEnemyDead(EnemyID);
			
			// Each dead enemy, or every enemy on a boss kill, is erased and queued with a fresh
			// fishing ID.
			if(destroy || LastAttack){
				//エネミーに対するダメージをリセットしておく
				AbstractManager<WavEnemyManager>.GetInstance().EraseEnemy(EnemyID);
				
				if(En_Controller.GetEnemyStatus(EnemyID).Info.BossAttribute){
					AbstractManager<SoundManager>.GetInstance().PlaySound("SE_ZIP_0127");
					FishingEnemyIDList.Add(new EnemyFishingInfo(FishingEnemyCount,EnemyID));
					FishingEnemyCount++;
				} else {
					AbstractManager<SoundManager>.GetInstance().PlaySound("SE_ZIP_0126");
					FishingEnemyIDList.Add(new EnemyFishingInfo(FishingEnemyCount,EnemyID));
					FishingEnemyCount++;
				}
			}
		}
		
		//何もすることがないならリターンする
		if(FishingEnemyCount == 0){
			// With nothing to fish the callback runs at once and drop creation is never stopped.
			Finish.Invoke();
			yield break;
		}
		
		float Deg = 0f;
		
		AbstractManager<StageDropManager>.GetInstance().CreateOff();
		AbstractManager<StageDropManager>.GetInstance().DownUpdateoff();
		
		// No stroke exists here, so flights use the fixed direction (1, 0.1) and a boss crush uses
		// Deg 0, moving straight right.
		Vector2 Power = new Vector2(1,.1f);
		
		List<int> FishEnemyDeleteID = new List<int>();
		List<int> FishEnemyDeleteList = new List<int>();
		
		bool BossEnd = false;
		//釣りエフェクトの開始
		for(int i = 0; i < FishingEnemyIDList.Count; i++){
			//リストが取得していない場合は処理する
			if(!FishingEnemyIDList[i].Loop){
				FishingEnemyIDList[i].Loop = true;
				
				AbstractManager<WavEnemyManager>.GetInstance().EnemyDropEffect(FishingEnemyIDList[i].StoneID);
				
				if(En_Controller.GetEnemyStatus(FishingEnemyIDList[i].StoneID).Info.BossAttribute){
					//start ボスだった場合の処理
					bool bossloop = true;
					StartCoroutine(FishingEnemyMaximumCoroutine(En_Controller.GetEnemyStatus(FishingEnemyIDList[i].StoneID),Deg,Power
					                                      ,AbstractManager<GameDefineManager>.GetInstance().FishingEnemyUpperFrame * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul(),
					                                      AbstractManager<GameDefineManager>.GetInstance().FishingEnemyDownerFrame * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul(),
					                                      FishingEnemyIDList[i].ID,delegate(int a) {
						FishEnemyDeleteID.Add(a);
						bossloop = false;
						AbstractManager<StagePlayerManager>.GetInstance().BIKUAnimation(PlayerController.EBikuAnimationKind.EnemyInWithCoins);
						AbstractManager<SoundManager>.GetInstance().PlaySound("SE_ZIP_0142");
					}));
					
					//end
				} else {
					//start ボスじゃなかった場合の処理
					StartCoroutine(FishingEnemyMinimumCoroutine(En_Controller.GetEnemyStatus(FishingEnemyIDList[i].StoneID),Power
					                                      ,AbstractManager<GameDefineManager>.GetInstance().FishingEnemyUpperFrame * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul(),
					                                      AbstractManager<GameDefineManager>.GetInstance().FishingEnemyDownerFrame * AbstractManager<NewGameManager>.GetInstance().DesignationFrameMul(),
					                                      FishingEnemyIDList[i].ID,delegate(int a) {
						FishEnemyDeleteID.Add(a);
						
						int stoneid = -1;
						for(int j = 0; j < FishingEnemyIDList.Count; j++){
							if(FishingEnemyIDList[j].ID == a){
								stoneid = FishingEnemyIDList[j].StoneID;
								break;
							}
						}
						
						if(stoneid != -1){
							AbstractManager<WavEnemyManager>.GetInstance().DisableEnemy(stoneid);
						}
						
						AbstractManager<StagePlayerManager>.GetInstance().BIKUAnimation(PlayerController.EBikuAnimationKind.EnemyInWithCoins);
						AbstractManager<SoundManager>.GetInstance().PlaySound("SE_ZIP_0142");
					}));
				}
			}
		}
		
		//エフェクト終わるまで無限ループ
		while(FishingEnemyIDList.Count > 0){
			//終わったものを削除する
			for(int i = 0; i < FishEnemyDeleteID.Count; i++){
				// Finished flights are found by ID and removed, and their enemies are deleted from
				// the wave in the same frame.
				int count = 0;
				for(int j = 0; j < FishingEnemyIDList.Count; j++){
					if(FishEnemyDeleteID[i] == FishingEnemyIDList[j].ID){
						count = j;
					}
				}
				
				FishEnemyDeleteList.Add(FishingEnemyIDList[count].StoneID);	//StoneIDはここでは敵IDです
				FishingEnemyIDList.RemoveAt(count);
			}
			
			FishEnemyDeleteID.Clear();
			
			for(int i = 0; i < FishEnemyDeleteList.Count;i++){
				AbstractManager<WavEnemyManager>.GetInstance().DeleteWavEnemy(FishEnemyDeleteList[i]);
			}
			
			FishEnemyDeleteList.Clear();
			
			if(FishingEnemyIDList.Count == 0){
				break;
			}
			
			yield return 0;
		}
		
		// Refill is skipped on a boss kill, and so is the wait for drops to settle.
		if(!LastAttack){
			AbstractManager<StageDropManager>.GetInstance().CreateStart();
			AbstractManager<StageDropManager>.GetInstance().DownUpdateStart();
		}
		
		yield return 0;
		
		while(!LastAttack && AbstractManager<StageDropManager>.GetInstance().DropAnimationCheck()){
			yield return 0;
		}
		
		Finish.Invoke();
	}

	/// <summary>
	/// Result of CheckTouch: Add appends the cell, Return removes the last entry by stepping back,
	/// None ignores the touch.
	/// </summary>
	private enum TouchReaction
	{
		Add = 0,
		Return = 1,
		None = 2,
	}
}
