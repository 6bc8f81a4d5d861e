using UnityEngine;

/// <summary>
/// ゲーム演出定義マネージャ.
/// </summary>
public class GameDefineManager : AbstractManager<GameDefineManager>
{

	//----------------------------------------------
	// DropMake
	//----------------------------------------------

	/// <summary>
	/// ドロップを生成した時のドロップ落下待ち(フレーム)
	/// </summary>
	public float DropDownWaitFrame;

	/// <summary>
	/// １画面で画面下まで到達する時間(フレーム)
	/// </summary>
	public float DropDownFrame = 3f;

	/// <summary>
	/// １画面の長さに対してのドロップの落下時間(倍)
	/// </summary>
	public float DropDownAcceleFrame = 10f;

	//----------------------------------------------
	// DropBomb
	//----------------------------------------------

	/// <summary>
	/// ドロップバブル生まれる時のアニメーション時間(フレーム)
	/// </summary>
	public int DropPopBornAnimationFrame = 30;

	/// <summary>
	/// 同色のドロップが消えて、隣接したドロップが消し始まるまでの時間(フレーム)
	/// </summary>
	public int DropWaveEndStartWaitFrame = 4;

	/// <summary>
	/// 消え始まってから消滅までの時間(フレーム)
	/// </summary>
	public float DropWaveEndDeleteFrame = 2.6f;

	/// <summary>
	/// ドロップが消滅してから次の処理に行くまでの待ち時間(フレーム)
	/// </summary>
	public int DropWaveEndEndWaitFrame = 30;

	//----------------------------------------------
	// Fish
	//----------------------------------------------

	/// <summary>
	/// 釣り時のパワーのX補正値
	/// </summary>
	public float FishingPowerX = 0.3f;

	/// <summary>
	/// 釣り時のパワーのY補正値
	/// </summary>
	public float FishingPowerY = 0.2f;

	/// <summary>
	/// プレイヤーの移動を決める確定した位置まで移動するフレーム数
	/// </summary>
	public float FishingMoveFrame = 3.6f;

	/// <summary>
	/// 味方ドロップの上昇フレーム{アクセレーションムーブと同じ}
	/// </summary>
	public float FishingUpperFrame = 90f;

	/// <summary>
	/// 味方ドロップの下降フレーム{アクセレーションムーブと同じ}
	/// </summary>
	public float FishingDownerFrame = 10f;

	/// <summary>
	/// 敵ドロップの上昇フレーム{アクセレーションムーブと同じ}
	/// </summary>
	public float FishingEnemyUpperFrame = 40f;

	/// <summary>
	/// 敵ドロップの下降フレーム{アクセレーションムーブと同じ}
	/// </summary>
	public float FishingEnemyDownerFrame = 40f;

	/// <summary>
	/// ジャンプ時に足すエネミーの移動高さ{ドロップ画像の半分より大きい値を設定}
	/// </summary>
	public float FishingJumpAddMoveLength = 2.4f;

	/// <summary>
	/// 強引な到達位置計算用の画面上限{釣り上げ開始位置}
	/// </summary>
	public float FishingUpperPoint = 7f;

	//----------------------------------------------
	// Effect
	//----------------------------------------------

	/// <summary>
	/// クラッシュフレーム数
	/// </summary>
	public float BossCrushFrame = 60f;

	/// <summary>
	/// クラッシュスプライトの移動速度
	/// </summary>
	public float BossCrushSpeed = 1.2f;

	/// <summary>
	/// ダメージ数値演出のフレーム数
	/// </summary>
	public float DamegeCountEffectFrame = 18f;

	/// <summary>
	/// ダメージ数値の生まれ幅に設定される比率、 X軸に対する比率
	/// </summary>
	public int DamegeCountTargetPosWidthRate = 10;

	/// <summary>
	/// ダメージ数値の生まれ幅
	/// </summary>
	public float DamegeCountTargetPosWidth = 0.6f;

	/// <summary>
	/// ダメージ数値の生まれ幅に設定される比率、 Y軸に対する比率の最小値
	/// </summary>
	public int DamegeCountTargetPosHeightRateMin = 6;

	/// <summary>
	/// ダメージ数値の生まれ幅に設定される比率、 Y軸に対する比率の最大値
	/// </summary>
	public int DamegeCountTargetPosHeightRateMax = 10;

	/// <summary>
	/// ダメージ数値の生まれ高さ
	/// </summary>
	public float DamegeCountTargetPosHeight = 0.4f;

	/// <summary>
	/// ダメージ数値の上がる高さにかける補正値。
	/// (例)DmageValueInitHeightが2.5f、1.1だった場時、 2.5 × 1.1の高さに上がる。
	/// </summary>
	public float DamegeCountPopGrame = 2f;

	//----------------------------------------------
	// Player
	//----------------------------------------------

	/// <summary>
	/// エネミーのＨＰバー位置にジャンプする最初のフレーム
	/// </summary>
	public float PlayerJumpEnemyStartFirstFrame = 6f;

	/// <summary>
	/// エネミーのＨＰバー位置にジャンプするフレーム
	/// </summary>
	public float PlayerJumpEnemyStartFrame = 4f;

	/// <summary>
	/// 敵に当たる座標の位置
	/// </summary>
	public float PlayerJumpEnemyMeetingPointY = 5f;

	/// <summary>
	/// 敵に当たる座標にジャンプするフレーム
	/// </summary>
	public float PlayerJumpEnemyMeetingJumpFrame = 7f;

	/// <summary>
	/// 敵に当たる座標から最終ターゲット敵にジャンプする速度
	/// </summary>
	public float PlayerJumpEnemyTarghtJumpSpeed = 0.24f;

	/// <summary>
	/// 歯車が一瞬上昇するスピード
	/// </summary>
	public float PlayerJumpEnemyDashSpeed = 0.24f;

	/// <summary>
	/// 元の位置に戻るフレーム
	/// </summary>
	public float PlayerJumpEnemyReturnFrame = 7f;

	/// <summary>
	/// エネミーのＨＰバー位置に移動するとき、高く上がる値
	/// </summary>
	public float PlayerJumpEnemyAddMoveLength = 2.4f;

	/// <summary>
	/// ゲーム中のスプライトサイズ
	/// </summary>
	public float PlayerMiniGraphicSize = 0.5f;

	/// <summary>
	/// ボスを倒した時のドロップバブル生まれるときのレイヤー
	/// </summary>
	public int FishingDownLayer = 13;

	//----------------------------------------------
	// Combo Time
	//----------------------------------------------

	/// <summary>
	/// ボタンの大きさが変わるコンボ
	/// *値を３にすると、２回目のコンボから大きさが変わる *
	/// </summary>
	public int ChengeScaleComboNum = 4;

	//----------------------------------------------
	// Sound
	//----------------------------------------------

	/// <summary>
	/// ドロップバブル生まれる時のSE鳴らす時間(フレーム)
	/// </summary>
	public float DropDownSoundWaitFrame = 60f;

	//----------------------------------------------
	// Buffer Direction
	//----------------------------------------------

	/// <summary>
	/// バフ演出で表示する青チームの火力数
	/// </summary>
	public int BufferDirectionRankValueFirst = 187500;

	/// <summary>
	/// バフ演出で表示する赤チームの火力数
	/// </summary>
	public int BufferDirectionRankValueSecond = 375000;

	/// <summary>
	/// バフ演出で表示する緑チームの火力数
	/// </summary>
	public int BufferDirectionRankValueThird = 562500;

	/// <summary>
	/// バフ演出で表示する白チームの火力数
	/// </summary>
	public int BufferDirectionRankValueFourth = 750000;

	/// <summary>
	/// バフ演出で表示する橙チームの火力数
	/// </summary>
	public int BufferDirectionRankValueFifth = 937500;

	/// <summary>
	/// バフ演出で表示する黒チームの火力数
	/// </summary>
	public int BufferDirectionRankValueSixth = 1125000;

	/// <summary>
	/// バフ演出で表示する紫チームの火力数
	/// </summary>
	public int BufferDirectionRankValueSeventh = 1312500;

	/// <summary>
	/// バフ演出で表示する金チームの火力数
	/// </summary>
	public int BufferDirectionRankValueEighth = 1500000;



	/// <summary>
	/// 値丸め
	/// </summary>
	private void OnValidate()
	{
		// OnValidate runs in the editor whenever a value changes in the inspector, so these floors
		// stop a designer from saving a value that the code cannot use. A value below its floor is
		// replaced by the floor and is not rejected. Values at or above the floor are left
		// unchanged, and no field here has an upper limit.
		if (this.DropDownFrame < 1f)
		{
			// DropDownFrame is raised to at least 1 frame. A value of 0 would leave no frames in
			// which to reach the bottom of the screen.
			this.DropDownFrame = 1f;
		}
		// DropDownAcceleFrame is a multiplier of one screen length, so it is kept at 1 or more.
		// For example, 0.5 becomes 1.
		if (this.DropDownAcceleFrame < 1f)
		{
			this.DropDownAcceleFrame = 1f;
		}
		// A wait before dropping may be zero but never negative.
		if (this.DropDownWaitFrame < 0f)
		{
			this.DropDownWaitFrame = 0f;
		}
		// The fishing power corrections may be zero but are never negative. For example, -0.2
		// becomes 0.
		if (this.FishingPowerX < 0f)
		{
			this.FishingPowerX = 0f;
		}
		if (this.FishingPowerY < 0f)
		{
			this.FishingPowerY = 0f;
		}
		// The fishing movement frame count is kept at 1 or more. FishingDownerFrame and the enemy
		// frame fields are not clamped here.
		if (this.FishingMoveFrame < 1f)
		{
			this.FishingMoveFrame = 1f;
		}
		if (this.FishingUpperFrame < 1f)
		{
			this.FishingUpperFrame = 1f;
		}
		// FishingUpperPoint is never below 5. The default of 7 passes, and 3 would become 5.
		if (this.FishingUpperPoint < 5f)
		{
			this.FishingUpperPoint = 5f;
		}
		if (this.BossCrushFrame < 1f)
		{
			this.BossCrushFrame = 1f;
		}
		// BossCrushSpeed has a floor of 0.1, so the crush sprite always moves.
		if (this.BossCrushSpeed < 0.1f)
		{
			this.BossCrushSpeed = 0.1f;
		}
		if (this.DamegeCountEffectFrame < 1f)
		{
			this.DamegeCountEffectFrame = 1f;
		}
		// The width rate is kept at 2 or more. A width rate of 0 or 1 is raised to 2.
		if (this.DamegeCountTargetPosWidthRate < 2)
		{
			this.DamegeCountTargetPosWidthRate = 2;
		}
		if (this.DamegeCountTargetPosWidth < 0.1f)
		{
			this.DamegeCountTargetPosWidth = 0.1f;
		}
		// The minimum height rate may be 0, but the maximum has a floor of 2. Nothing here keeps
		// Min at or below Max, so Min=6 with Max=2 is accepted.
		if (this.DamegeCountTargetPosHeightRateMin < 0)
		{
			this.DamegeCountTargetPosHeightRateMin = 0;
		}
		if (this.DamegeCountTargetPosHeightRateMax < 2)
		{
			this.DamegeCountTargetPosHeightRateMax = 2;
		}
		if (this.DamegeCountTargetPosHeight < 0.1f)
		{
			this.DamegeCountTargetPosHeight = 0.1f;
		}
		// DamegeCountPopGrame multiplies the rise height and is never below 1. For example, with a
		// base height of 2.5 and the default of 2, the number rises to 5.
		if (this.DamegeCountPopGrame < 1f)
		{
			this.DamegeCountPopGrame = 1f;
		}
	}

}
