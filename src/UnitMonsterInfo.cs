/// <summary>
/// Holds one team slot's main and sub box IDs together with a baseline copy. SetInitMonsterInfo
/// sets both the IDs and the baseline, ChangeUnit reports any difference from the baseline, and
/// Fixed makes the current IDs the new baseline.
/// </summary>
public class UnitMonsterInfo {

	private int Init_MainMyBoxID;
	private int Init_SubMyBoxID;

	public UnitMonsterInfo(int MainBoxID, int SubBoxID) {

		MainMyBoxID = MainBoxID;
		SubMyBoxID = SubBoxID;
		Init_MainMyBoxID = MainBoxID;
		Init_SubMyBoxID = SubBoxID;
	}

	// メイン参加ボックスID
	public int MainMyBoxID { get; set; }
	// サブ参加ボックスID
	public int SubMyBoxID { get; set; }

	// 編成画面に飛んだ初回時の設定
	public void SetInitMonsterInfo(int MainBoxID, int SubBoxID) {
		MainMyBoxID = MainBoxID;
		SubMyBoxID = SubBoxID;

		Init_MainMyBoxID = MainBoxID;
		Init_SubMyBoxID = SubBoxID;
	}

	// 初期状態から変更されているかどうか
	public bool ChangeUnit() {
	
		if (MainMyBoxID != Init_MainMyBoxID) {
			return true;
		}
		if (SubMyBoxID != Init_SubMyBoxID) {
			return true;
		}

		return false;
	}

	public void Fixed() {
		Init_MainMyBoxID = MainMyBoxID;
		Init_SubMyBoxID = SubMyBoxID;
	}
}
