using UnityEngine;

/// <summary>
/// ステージ画面のモデル
/// </summary>
public class StageModel : MonoBehaviour 
{
    /// <summary>
    /// ステージ画面のカメラ
    /// </summary>
    public Camera ViewCamera;
	/// <summary>
	/// Additional cameras for the stage screen, alongside ViewCamera.
	/// </summary>
	public Camera ViewCamera2;
	public Camera ViewCamera3;

    /// <summary>
    /// ドロップ落下に関するアンカー
    /// DropPanelController.cs,DropLaneAttackController.cs
    /// </summary>    
    public GameObject DropAnchor;
    /// <summary>
    /// Holds one anchor for each drop lane.
    /// </summary>
    public GameObject[] DropLaneAnchor;

    /// <summary>
    ///石背景
    ///StageBackgroundRootController.cs
    /// </summary>
    public GameObject StoneBG;

    /// <summary>
    ///HPバー全体、HPの減少を表すドット、体力値を管理するモデル
    ///HPBarController.cs,EnemyHPController.cs,StageViewController.cs 
    /// </summary>   
    public GameObject HPBar;
    /// <summary>
    /// The dot that shows how much HP has been lost.
    /// </summary>
    public GameObject HPDot;

    /// <summary>
    /// 体力値
    /// </summary>
    public tk2dTextMesh HPCountText;
	
    /// <summary>
    ///モンスターのアンカー
    ///MonsterController.cs
    /// </summary>   
    public GameObject[] MonsterAnchor;

    /// <summary>
    ///FishBasketはパーティ編成114の編成した魚達（10 or 15）が入っている籠
    ///FishBasketButtonController.csで使用
    /// </summary>  
    public GameObject FishBasket;
    
    /// <summary>
    /// メニューを開くボタンオブジェクトを持つnGUI
    /// </summary>	
	public GameObject MenuButton;

    /// <summary>
    /// 所持金を表記するnGUI
    /// </summary>	
	public tk2dTextMesh MoneyText;

    /// <summary>
    /// 石の壁
    /// StoneBGCollider.cs
    /// </summary>   
	public GameObject WallPanel;

    /// <summary>
    /// 亀裂の入った背景
    /// StoneBGController.cs
    /// </summary>   
    public GameObject BGHEXBoard;

    /// <summary>
    /// 背景要素のオブジェクト
    /// StageBackgroundRootController.cs
    /// </summary>
	public StageBGRootModel BGModel;

    /// <summary>
    /// 3Dモデルを表示するカメラ
    /// </summary>
    public Camera Model3DCamera;

    /// <summary>
    /// リザルト用のオブジェクト
    /// </summary>
    public GameObject ResultRoot;

	/// <summary>
	/// The camera that renders the background for the model view.
	/// </summary>
	public Camera	ModelBGCamera;

    /// <summary>
    /// 魚用のカメラ
    /// </summary>
	public Camera	DropFishCamera;

    /// <summary>
    /// 通常攻撃コンボでの未来のダメージ表示用のアンカー
    /// </summary>
    public GameObject FutureComboAnchor;    

    /// <summary>
    /// プレイヤー魚のカットインを表示する位置
    /// StageFishController.cs
    /// </summary>
    public GameObject[] PlayerMonsterCutinAnchors;
    
    /// <summary>
    /// 敵のカットインを表示する位置
    /// StageFishController.cs
    /// </summary>
    public GameObject[] EnemyMonsterCutinAnchors;

    /// <summary>
    /// プレイヤーの処理を受け付ける箇所
    /// </summary>
	public PlayerController			Plycon;

    // プレイヤーが集めた魚が並ぶ段数、インスペクターから指定
	public int						HeightCount = 7;

    // バッファー演出
	public BufferDirectionStockModel	StockModel;

    // 暗くなるフィルタ
	public GameObject					ShadowFilter;

    // バッファーストック数カウント
	public BufferStockCountModel		StockCountModel;
	
}
