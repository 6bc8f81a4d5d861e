/*
 * Tracks which teams one boxed monster belongs to, and whether it sits in the main or sub role of
 * each, along with helper and box-selection flags. Each team ID is kept in an overall list plus a
 * main or sub list, and the three bool flags mirror whether each list is non-empty. AddTeamIn
 * registers a team and then calls ExchangeTeamInMainOrSub to drop the opposite role, so a team
 * ends up in only one of the main and sub lists. RemoveTeamOut and TeamFlgClear undo the
 * registration.
 */
using System.Collections.Generic;

public class BoxMonsterStatusInfo {

	private MonsterStatusInfo monsterStatus;
	private int boxID;
	private bool teamIn;
	private bool teamIn_Main;
	private bool teamIn_Sub;
	private bool myHelperIn;
	private bool boxSelectFlg;						// ボックス選択画面で選ばれているか

	/// <summary>
	/// Every add checks Contains first, so none of these lists holds a team ID twice.
	/// </summary>
	private List<int> TeamInNumber;					// ボックス状態がテストルの中にある出撃するクジラグループ
	private List<int> TeamInNumber_Main;			// ボックス状態がテストルの中にある出撃するクジラグループ(メインに出撃しているか)
	private List<int> TeamInNumber_Sub;				// ボックス状態がテストルの中にある出撃するクジラグループ(サブに出撃しているか)
													//とりあえず0から番号を割り振っていく

	public BoxMonsterStatusInfo(int BoxID, MonsterStatusInfo MonsterStatus) {
		monsterStatus = MonsterStatus;
		boxID = BoxID;

		TeamInNumber = new List<int>();
		TeamInNumber_Main = new List<int>();
		TeamInNumber_Sub = new List<int>();
		myHelperIn = false;
		boxSelectFlg = false;
	}

	public MonsterStatusInfo MonsterStatus {
		get {
			return monsterStatus;
		}
	}

	public int BoxID {
		get {
			return boxID;
		}
	}

	public bool TeamIn {
		get {
			return teamIn;
		}
	}

	public bool TeamIn_Main {
		get {
			return teamIn_Main;
		}
	}

	public bool TeamIn_Sub {
		get {
			return teamIn_Sub;
		}
	}

	public bool MyHelperIn {
		get {
			return myHelperIn;
		}
	}

	public bool BoxSelectFlg {
		get {
			return boxSelectFlg;
		}
	}

	/// <summary>
	/// ToArray returns a copy, so callers cannot change team membership through the returned array.
	/// </summary>
	public int[] TeamNubers {
		get {
			return TeamInNumber.ToArray();
		}
	}

	public int[] TeamNubers_Main {
		get {
			return TeamInNumber_Main.ToArray();
		}
	}

	public int[] TeamNubers_Sub {
		get {
			return TeamInNumber_Sub.ToArray();
		}
	}

	/// <summary>
	/// Example: a box in team 2's sub role that is added with Main true ends up in the overall list
	/// and the main list only, because the exchange call at the end removes 2 from the sub list.
	/// </summary>
	public void AddTeamIn(int TeamInID, bool Main) {

		if (!TeamInNumber.Contains(TeamInID)) {
			TeamInNumber.Add(TeamInID);
			teamIn = true;
		}

		//Mainへの参加登録
		if (Main && !TeamInNumber_Main.Contains(TeamInID)) {
			TeamInNumber_Main.Add(TeamInID);
			teamIn_Main = true;
		}

		//Subへの参加登録
		if (!Main && !TeamInNumber_Sub.Contains(TeamInID)) {
			TeamInNumber_Sub.Add(TeamInID);
			teamIn_Sub = true;
		}

		//MainとSubの古いほうを削除する
		ExchangeTeamInMainOrSub(TeamInID, !Main);
	}

	public void AddHelperIn() {
		myHelperIn = true;
	}

	public void RemoveHelperOut() {
		myHelperIn = false;
	}

	public void SetBoxSelectFlg(bool select) {
		boxSelectFlg = select;
	}

	public void RemoveTeamOut(int TeamInID) {

		if (TeamInNumber.Contains(TeamInID)) {
			TeamInNumber.Remove(TeamInID);
		}
		if (TeamInNumber_Main.Contains(TeamInID)) {
			TeamInNumber_Main.Remove(TeamInID);
		}
		if (TeamInNumber_Sub.Contains(TeamInID)) {
			TeamInNumber_Sub.Remove(TeamInID);
		}

		// Flags are recomputed from list counts, so a flag turns false only once no team remains
		// in that list.
		if (TeamInNumber.Count == 0) {
			teamIn = false;
		}
		if (TeamInNumber_Main.Count == 0) {
			teamIn_Main = false;
		}
		if (TeamInNumber_Sub.Count == 0) {
			teamIn_Sub = false;
		}
	}
	
	public void ExchangeTeamInMainOrSub(int TeamInID, bool Main) {
		//古いほうを削除する
		if (Main) {
			if (TeamInNumber_Main.Contains(TeamInID)) {
				TeamInNumber_Main.Remove(TeamInID);
			}
		} else {
			if (TeamInNumber_Sub.Contains(TeamInID)) {
				TeamInNumber_Sub.Remove(TeamInID);
			}
		}

		// The overall entry is dropped only when the team holds neither role any more.
		if (TeamInNumber.Contains(TeamInID)) {
			if (!TeamInNumber_Main.Contains(TeamInID) && !TeamInNumber_Sub.Contains(TeamInID)) {
				TeamInNumber.Remove(TeamInID);
			}
		}

		if (TeamInNumber.Count == 0) {
			teamIn = false;
		}
		if (TeamInNumber_Main.Count == 0) {
			teamIn_Main = false;
		}
		if (TeamInNumber_Sub.Count == 0) {
			teamIn_Sub = false;
		}
	}

	public void TeamFlgClear() {

		TeamInNumber.Clear();
		TeamInNumber_Main.Clear();
		TeamInNumber_Sub.Clear();
		teamIn = false;
		teamIn_Main = false;
		teamIn_Sub = false;
	}

	/// <summary>
	/// Replaces the held status and sets the box ID to -1, detaching this entry from its former box
	/// number.
	/// </summary>
	public void ChengeStatus(MonsterStatusInfo Info) {
		boxID = -1;
		monsterStatus = Info;
	}
}
