/*
 * Models one team as a fixed number of slots, each pairing a main and a sub box ID (-1 when
 * empty), plus the rod choice. Changes go through SetMainUnit and SetSubUnit, which update the
 * slot and register or unregister the team on the box entries held by BoxManager. When the chosen
 * box already sits elsewhere in the team, these methods swap it with the slot's previous occupant.
 * After each change, StatusCalculation refreshes the cached HP, ATK and cost totals that the
 * getters return.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnitInfo {

	public int TeamID;
	public UnitMonsterInfo[] MyBoxInfo;

	private int rodID;
	private int initRodID; 

	/// <summary>
	/// These totals are cached and stay 0 until the first StatusCalculation run.
	/// </summary>
	private int NowAllHP;
	private int NowAllATK;

	private int AllCost;

	// チームにユニットを置くための初期化
	public UnitInfo(int UnitMenberMax, int ID, int RodID) {

		MyBoxInfo = new UnitMonsterInfo[UnitMenberMax];
		for (int i = 0; i < UnitMenberMax; i++) {
			MyBoxInfo[i] = new UnitMonsterInfo(-1, -1);
		}
		TeamID = ID;
		rodID = RodID;
		initRodID = RodID;
	}

	public int RodID {
		get {
			return rodID;
		}
	}

	// 竿の変更の確定
	public void RodFixed() {
		// Makes the current rod the baseline that CheckRodChange compares against.
		initRodID = rodID;
	}

	// 編成画面に戻った時に、チーム状態のリセットに使用する
	public void SetInitUnit() {

		AbstractManager<BoxManager>.GetInstance().ClearTeamFlg();
	}

	public bool CheckRodChange() {
		
		return initRodID != rodID;
	}

	private void StatusCalculation() {
		NowAllHP = 0;
		NowAllATK = 0;
		AllCost = 0;
		for (int i = 0; i < MyBoxInfo.Length; i++) {
			// Main slots add full stats and the cost; sub slots add half stats and no cost.
			if (MyBoxInfo[i].MainMyBoxID != -1) {
				MonsterStatusInfo status = AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(MyBoxInfo[i].MainMyBoxID).MonsterStatus;
				NowAllHP += status.NowAllHP();
				NowAllATK += status.NowAllATK();
				AllCost += status.baseStatus.Cost;
			}
			if (MyBoxInfo[i].SubMyBoxID != -1) {
				MonsterStatusInfo status = AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(MyBoxInfo[i].SubMyBoxID).MonsterStatus;
				NowAllHP += status.NowAllHPSub();
				NowAllATK += status.NowAllATKSub();
			}
		}
	}

	// 編成画面用の各ステータス情報を取得
	public int GetAllHP() {
		return NowAllHP;
	}

	public int GetAllATK() {
		return NowAllATK;
	}

	public int GetAllCost() {
		return AllCost;
	}

//==========================ここからテスト用====================================
	public void SetTestUnit() {

		for (int i = 0; i < MyBoxInfo.Length; i++) {
			MyBoxInfo[i] = new UnitMonsterInfo(i, -1);
		}
	}

	public void SetTestUnit2() {

		MyBoxInfo[0] = new UnitMonsterInfo(1, -1);
		MyBoxInfo[1] = new UnitMonsterInfo(2, -1);
		MyBoxInfo[2] = new UnitMonsterInfo(3, -1);
		MyBoxInfo[3] = new UnitMonsterInfo(4, -1);
		MyBoxInfo[4] = new UnitMonsterInfo(0, -1);
	}

	public void SetTestUnit3() {

		MyBoxInfo[0] = new UnitMonsterInfo(4, -1);	// 4
		MyBoxInfo[1] = new UnitMonsterInfo(3, -1);	// 3
		MyBoxInfo[2] = new UnitMonsterInfo(2, -1);	// 2
		MyBoxInfo[3] = new UnitMonsterInfo(1, -1);	// 1
		MyBoxInfo[4] = new UnitMonsterInfo(0, -1);	// 0
	}

//============================ここから設定============================

	public void SetUnit(CUserTeamUnits[] Monss) {

		
		Dictionary<int,int> Main = new Dictionary<int, int>();
		Dictionary<int,int> Sub = new Dictionary<int, int>();
		// Sub order numbers continue after the main ones, so with 10 entries NewCount is 5 and a
		// sub with OrderNumber 7 lands in slot 1. Dictionary.Add throws if two entries map to the
		// same slot.
		int NewCount = Monss.Length / 2;

		for (int i = 0; i < Monss.Length; i++) {
			if ( (Monss[i]).TeamType == 1) {
				// UserUnitsNumber - 1 is used as the box ID.
				Main.Add( (Monss[i]).OrderNumber - 1, (Monss[i]).UserUnitsNumber - 1);
			} else {
				Sub.Add( ((Monss[i]).OrderNumber - 1) - NewCount, (Monss[i]).UserUnitsNumber - 1);
			}
		}

		// Covers slots 0 to MaxUnitMenberCount - 2, and any slot missing from the data is set to
		// -1.
		for (int i = 0; i < AbstractManager<PlayerInfoManager>.GetInstance().MaxUnitMenberCount - 1; i++) {

			int MainData = -1;
			int SubData = -1;

			if (Main.ContainsKey(i)) {
				MainData = Main[i];
			}
			if (Sub.ContainsKey(i)) {
				SubData = Sub[i];
			}

			SetInitUnit(i, MainData, SubData);

		}

		StatusCalculation();
	}

	// 出撃させるかのチェック
	// 何も設定されていなければ出撃しない
	public bool SortieCheck() {

		bool SortieOK = false;
		for (int i = 0; i < MyBoxInfo.Length; i++) {
			// Only a filled main slot makes the team ready to sortie; sub slots alone do not.
			if (MyBoxInfo[i].MainMyBoxID != -1) {
				SortieOK = true;
				break;
			}
		}
		
		return SortieOK;
	}

	public void SetRod(int Rod) {
		
		rodID = Rod;
	}

	// メンバーの中にボックス情報は存在しているのか調べる
	public int SetUnitCheck(int BoxID) {
		
		if (BoxID == -1) {
			return -1;
		}
		
		for (int i = 0; i < MyBoxInfo.Length; i++) {

			if (MyBoxInfo[i].MainMyBoxID == BoxID) {
				return i;
			}

			if (MyBoxInfo[i].SubMyBoxID == BoxID) {
				// Sub positions are offset by MaxUnitMenberCount so that one int can tell main
				// from sub; the private SetUnit reverses the offset.
				return i + AbstractManager<PlayerInfoManager>.GetInstance().MaxUnitMenberCount;
			}
		}

		return -1;
	}

	public void SetInitUnit(int OraNum, int MainBoxID, int SubBoxID) {
		MyBoxInfo[OraNum].SetInitMonsterInfo(MainBoxID, SubBoxID);
		
		SetMainUnit(OraNum, MainBoxID);
		SetSubUnit(OraNum, SubBoxID);
	}
	
	public void SetMainUnit(int OraNum, int BoxID) {

		int OldMainID = MyBoxInfo[OraNum].MainMyBoxID;	// セットしようとしている枠内の古いIDを保存
		// The lookup runs before the slot is overwritten; otherwise it would find this slot itself
		// instead of the box's previous position.
		int OldParentOraNum = SetUnitCheck(BoxID);				// 先にチェックしてしまう

		if (BoxID != -1) {
			AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(BoxID).AddTeamIn(TeamID, true);
		}
		// The old box leaves the team only when the new box came from outside it; otherwise the
		// old box moves into the new box's former position below. Example: with slot 0 main 5 and
		// slot 1 main 7, SetMainUnit(0, 7) finds 7 at slot 1, writes 7 to slot 0 and then 5 to
		// slot 1.
		if (OldMainID != -1 && OldParentOraNum == -1) {
			AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(OldMainID).RemoveTeamOut(TeamID);
		}			// BoxID==-1で古いIDが存在しているときはそのユニットは入れ替えられて参加している
		// BoxID==-1で古いIDも存在していないときはそもそもそのユニットには参加命令がいっていない
		// それ以外のパターンの時は何もすることなく値だけ更新する

		MyBoxInfo[OraNum].MainMyBoxID = BoxID;

		SetUnit(OldParentOraNum, OldMainID);
		StatusCalculation();
	}
	
	public void SetSubUnit(int OraNum, int BoxID) {

		int OldSubID = MyBoxInfo[OraNum].SubMyBoxID;	// セットしようとしている枠内の古いIDを保存
		int OldParentOraNum = SetUnitCheck(BoxID);				// 先にチェックしてしまう

		if (BoxID != -1) {
			AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(BoxID).AddTeamIn(TeamID, false);
		}
		if (OldSubID != -1 && OldParentOraNum == -1) {
			AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(OldSubID).RemoveTeamOut(TeamID);
		}			// BoxID==-1で古いIDが存在しているときはそのユニットは入れ替えられて参加している
					// BoxID==-1で古いIDも存在していないときはそもそもそのユニットには参加命令がいっていない
					// それ以外のパターンの時は何もすることなく値だけ更新する

		MyBoxInfo[OraNum].SubMyBoxID = BoxID;
		// The cached totals are refreshed inside the private SetUnit.
		SetUnit(OldParentOraNum, OldSubID);
	}

	// ユニット編成の枠から出撃する時に編成を行ったのでBoxInfoの更新して参加している状態にする
	public void UnitRefresh() {

		// Re-registers every occupied slot with its box, in the main or sub role.
		for (int i = 0; i < MyBoxInfo.Length; i++) {

			if (MyBoxInfo[i].MainMyBoxID != -1) {
				AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(MyBoxInfo[i].MainMyBoxID).AddTeamIn(TeamID, true);
			}

			if (MyBoxInfo[i].SubMyBoxID != -1) {
				AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(MyBoxInfo[i].SubMyBoxID).AddTeamIn(TeamID, false);
			}

		}

		StatusCalculation();
	}

	// UnitID≠-1→変更された場所の番号を取得
	// UnitID=-1→何もしない
	// この関数ではユニットのセレクトフラグのリセットを行わない
	private void SetUnit(int UnitID, int NowSelectID) {

		if (UnitID != -1) {

			if (UnitID >= AbstractManager<PlayerInfoManager>.GetInstance().MaxUnitMenberCount) {
				UnitID -= AbstractManager<PlayerInfoManager>.GetInstance().MaxUnitMenberCount;
				MyBoxInfo[UnitID].SubMyBoxID = NowSelectID;
				if (NowSelectID != -1) {
					AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(NowSelectID).AddTeamIn(TeamID, false);
				}
			} else {
				MyBoxInfo[UnitID].MainMyBoxID = NowSelectID;
				if (NowSelectID != -1) {
					AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID(NowSelectID).AddTeamIn(TeamID, true);
				}
			}
		} 

		StatusCalculation();
	}
}
