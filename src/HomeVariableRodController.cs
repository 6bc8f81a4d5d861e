/*
 * Builds the rod list with two panels per anchor, a base panel and a sub-panel, loaded together
 * with one frame. Each rod's SeriesStage decides which panel is shown: stage 0 uses the base
 * panel, any other stage uses the sub-panel. The frame is moved under the chosen panel's thumb
 * anchor. Loading, button registration and the ActiveUpdate refresh follow the same order as the
 * single-panel controller: store fields, build the anchors once, wait for InitCreateCoroutine,
 * then refresh. Each panel's collider fires RodWindowMode with the shown rod's master ID. The
 * rank-up badge follows different rules on each panel.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// VariableObjectのコントローラークラス
/// </summary>
public class HomeVariableRodController : HomeVariableControllerBase
{
	#region Member variables
	/// <summary>
	/// Entry i goes with AnchorPositionList entry i. Its SeriesStage chooses the panel, and
	/// SeriesAfterRodID feeds the base panel's rank-up check.
	/// </summary>
	private	RodBoxInfo[]	Status;			// アンカーポジション用ステータス
	/// <summary>
	/// Passed to ObjectViewRefresh, which shows Root1 when false and Root2 when true on whichever
	/// panel is in use.
	/// </summary>
	private	bool			ChageInfo;		// オプション表示情報
	#endregion
	#region Constructor destructor
	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="m"></param>
	/// <param name="CoroutineObj"></param>
	public HomeVariableRodController(HomeVariableModel m, MonoBehaviour CoroutineObj) : base(m, CoroutineObj)
	{
		// active判定カメラを登録
		this.SetActiveCheckCamera(AbstractManager<WindowManager>.GetInstance().GetInnerCamera());
	}
	#endregion
	#region Main process
	/// <summary>
	/// 生成情報設定
	/// </summary>
	/// <param name="Status"></param>
	/// <param name="GraphicReflesh"></param>
	public void SetCreateObjects(RodBoxInfo[] Status, bool ChageInfo, bool GraphicReflesh, Handler Finish)
	{
		// コルーチンで始める
		this.CoroutineObject.StartCoroutine(this.GraphicRefleshCoroutine(Status, ChageInfo, GraphicReflesh, Finish));
	}

	/// <summary>
	/// グラフィック生成コルーチン
	/// </summary>
	/// <param name="Status"></param>
	/// <param name="GraphicReflesh"></param>
	/// <returns></returns>
	private IEnumerator GraphicRefleshCoroutine(RodBoxInfo[] Status, bool ChageInfo, bool GraphicReflesh, Handler Finish)
	{
		// Stored first because ActiveUpdate, called below after the build, reads these fields.
		this.Status			= Status;
		this.ChageInfo		= ChageInfo;

		// グラフィック更新フラグを更新
		this.SetGraphicReflash(GraphicReflesh);

		// グラフィック更新フラグがTrueの場合
		if (GraphicReflesh == true)
		{
			// 要求数を登録
			this.SetViewCount(Status.Length);

			// アンカーリストが空の場合
			if (this.AnchorList == null)
			{
				// アンカーを生成
				this.AnchorCreate(Status.Length, model.PlacementRevers, 10);

				// ロードが完了したらループを抜ける
				bool	loop = true;

				// 生成処理メソッドを開始
				this.CoroutineObject.StartCoroutine(InitCreateCoroutine(delegate() { loop = false; }));

				// ロード終了状態まで実行
				while (loop)
				{
					// Waits one frame per pass until InitCreateCoroutine's handler clears loop.
					yield return 0;
				}

				// ボタンをアンカーに登録
				this.AddButtons();

				// トランジションアクティブ処理を実行
				this.ActiveUpdate(0.0f, 1.0f, 0.0f, 1.0f);
			}
			else
			{
				// ボタンをアンカーに登録
				this.AddButtons();
			}
		}

		// Called on every path, including when GraphicReflesh is false and nothing is built.
		Finish();
	}
	
	/// <summary>
	/// 初期生成後のコルーチン
	/// </summary>
	/// <returns></returns>
	private IEnumerator InitCreateCoroutine(Handler Finish)
	{
		// Emptied so the loop appends exactly one view per anchor in AnchorList order.
		this.ViewObject.Clear();
		GameObject PanelBaseObj				= null;
		GameObject PanelSubObj				= null;
		GameObject FrameObj					= null;
		bool	loop1						= false;
		bool	loop2						= false;
		bool	loop3						= false;
		RodFrameModel	MonsterFrameModel	= null;

		// 生成数が取得した数よりも少ない場合
		for (int i = 0; i < this.AnchorList.Count; i++)
		{
			// ロードが完了したらループを抜ける
			loop1						= true;
			// Three independent loads run at once, and each callback clears its own flag. The wait
			// below holds until all three are down.
			loop2						= true;
			loop3						= true;
			// Reset each pass so that a failed frame load is seen as null instead of the previous
			// anchor's frame.
			FrameObj					= null;
			MonsterFrameModel			= null;

			HomeFactory	homeFactory	= AbstractManager<HomeFactory>.GetInstance();
			// Both panel parts come from the same factory, and both are placed on the same anchor
			// below.
			homeFactory.CreatePartsObjectModel(HomePartsPfefabsModel.PartsName.RodPanelBaseParts, delegate(GameObject b) { PanelBaseObj = b; loop1 = false; });
			homeFactory.CreatePartsObjectModel(HomePartsPfefabsModel.PartsName.RodPanelSubParts,  delegate(GameObject b) { PanelSubObj	= b; loop2 = false; });

			RodFactory	rodFactory	= AbstractManager<RodFactory>.GetInstance();
			// The second delegate also clears loop3, so a failed frame load still ends the wait,
			// with FrameObj left null.
			rodFactory.CreateFrame(delegate(GameObject b) { FrameObj = b; loop3 = false; }, delegate() { loop3 = false; });

			// ロード終了状態まで実行
			while ((loop1 == true) || (loop2 == true) || (loop3 == true))
			{
				// One anchor at a time: the next anchor's loads start only after all three parts
				// of this one have arrived.
				yield return 0;
			}

			// ビューオブジェクトを記録する
			HomeRodPanelBase panelb						= null;
			HomeRodPanelSub panels						= null;
			// Both panels are parented to the same anchor at its origin and unit scale. Only one
			// of them is made visible later.
			if (PanelBaseObj != null)
			{
				panelb									= PanelBaseObj.GetComponent<HomeRodPanelBase>();
				PanelBaseObj.transform.parent			= this.AnchorList[i].transform;
				PanelBaseObj.transform.localPosition	= Vector3.zero;
				PanelBaseObj.transform.localScale		= Vector3.one;
			}
			if (PanelSubObj != null)
			{
				panels									= PanelSubObj.GetComponent<HomeRodPanelSub>();
				PanelSubObj.transform.parent			= this.AnchorList[i].transform;
				PanelSubObj.transform.localPosition		= Vector3.zero;
				PanelSubObj.transform.localScale		= Vector3.one;
			}
			if (FrameObj != null)
			{
				FrameObj.ChangeLayer(this.AnchorList[i].layer);
				// The frame starts under the base panel's thumb anchor. CreateObjectThumbnail
				// moves it to the sub-panel for rods past stage 0.
				FrameObj.transform.parent				= panelb.RodThumbAnchor.transform;
				FrameObj.transform.localPosition		= new Vector3(0, 0, 0);
				FrameObj.transform.localScale			= Vector3.one;
				MonsterFrameModel						= FrameObj.GetComponent<RodFrameModel>();
			}
			// サムネイル配置用アンカー
			GameObject	ThumbObject						= new GameObject();
			// An empty sprite object used as the thumbnail holder. AnchorChenge or the placeholder
			// image later writes into its tk2dSprite.
			ThumbObject.AddComponent<tk2dSprite>();
			// With no frame model the holder gets no parent.
			if (MonsterFrameModel != null)
			{
				ThumbObject.transform.parent			= MonsterFrameModel.ThumbAnchor.transform;
			}
			// Entry Count-1 is the view for anchor i. It keeps both panels so either can be shown
			// later.
			this.ViewObject.Add(new VariableObjectStatus());
			this.ViewObject[this.ViewObject.Count-1].VariableObject		= FrameObj;
			this.ViewObject[this.ViewObject.Count-1].RodFrameInfo	= MonsterFrameModel;
			this.ViewObject[this.ViewObject.Count-1].RodPanelBaseInfo	= panelb;
			this.ViewObject[this.ViewObject.Count-1].RodPanelSubInfo	= panels;
			this.ViewObject[this.ViewObject.Count-1].ThumbObject		= ThumbObject;

			// 表示切替をOFF
			panelb.Collider.viewCamera					= AbstractManager<WindowManager>.GetInstance().GetInnerCamera();
			// Both panels start hidden. CreateObjectThumbnail makes exactly one of them visible,
			// depending on SeriesStage.
			panelb.gameObject.SetActive(false);
			panels.Collider.viewCamera					= AbstractManager<WindowManager>.GetInstance().GetInnerCamera();
			panels.gameObject.SetActive(false);

			// タッチイベント追加
			HomeInnerTransitionModel model				= new HomeInnerTransitionModel();
			model										= new HomeInnerTransitionModel();
			// TransModel[0] belongs to the base panel's collider: press sound 2, RodWindowMode on
			// press, no command on hold (-1).
			model.Button								= panelb.Collider;
			model.DownStateID							= 0;					// 押したときのステート
			model.DownSoundID							= 2;					// 押したときのSEID
			model.DownType								= HomeFactory.HomeScreenType.none;
			model.DownButtonSpecialCommandID			= (int)BaseFade.ButtonSpecialEvent.RodWindowMode;
			model.DownButtonSpecialArguments			= null;
			model.HoldStateID							= 0;					// 押したまま離さなかったときのステート
			model.HoldType								= HomeFactory.HomeScreenType.none;
			model.HoldButtonSpecialCommandID			= -1;
			model.HoldButtonSpecialArguments			= null;
			this.ViewObject[this.ViewObject.Count-1].TransModel.Add(model);

			// TransModel[1] has the same settings on the sub-panel's collider, so a press behaves
			// the same whichever panel is visible.
			model										= new HomeInnerTransitionModel();
			model.Button								= panels.Collider;
			model.DownStateID							= 0;					// 押したときのステート
			model.DownSoundID							= 2;					// 押したときのSEID
			model.DownType								= HomeFactory.HomeScreenType.none;
			model.DownButtonSpecialCommandID			= (int)BaseFade.ButtonSpecialEvent.RodWindowMode;
			model.DownButtonSpecialArguments			= null;
			model.HoldStateID							= 0;					// 押したまま離さなかったときのステート
			model.HoldType								= HomeFactory.HomeScreenType.none;
			model.HoldButtonSpecialCommandID			= -1;
			model.HoldButtonSpecialArguments			= null;
			this.ViewObject[this.ViewObject.Count-1].TransModel.Add(model);
		}

		// Clears loop in GraphicRefleshCoroutine so it can register buttons and run ActiveUpdate.
		Finish();
	}

	/// <summary>
	/// アイテムのアイコンを生成
	/// </summary>
	/// <param name="Status"></param>
	private void CreateObjectThumbnail(RodBoxInfo[] Status)
	{
		// ビューに登録してあるオブジェクトの替わりにこちらを弄る
		for (int i = 0; i < this.AnchorPositionList.Count; i++)
		{
			// Activeチェックを通ったもののみ
			if (this.AnchorPositionList[i].GetActive == true)
			{
				// Position i selects the status entry, and AnchorID selects the created view that
				// shows it.
				int			Anchor				= this.AnchorPositionList[i].AnchorID;
				VariableObjectStatus _status	= this.ViewObject[Anchor];

				// Positions whose rod has graphic ID -1 are left untouched: no thumbnail, panel
				// switch or arguments.
				if (Status[i].BaseStatus.RodGraphicID != -1)
				{
					// 画像がなく画像生成中でもない場合
					if ((this.AnchorPositionList[i].ThumbnailLoadCoroutine == null) &&
						(this.AnchorPositionList[i].SetObject == false))
					{
						// 生成コルーチンを開始して生成フラグをONに
						this.AnchorPositionList[i].SetCoroutineData(CoroutineObject.StartCoroutine(ThumbnailLoadCoroutine_RodThumbnail(this.AnchorPositionList[i], Status[i].BaseStatus.RodGraphicID)));
					}
					// 画像はあり最表示の場合
					else if ((this.AnchorPositionList[i].ThumbnailLoadCoroutine == null) && (this.AnchorPositionList[i].ChengeAnchorFlg == true))
					{
						// 画像切替処理
						if (_status.ThumbObject != null)
						{
							// Moves the view's sprite to this position and ends the position that
							// used the view before. Example: SetThumbID 2 and i 4, so position 2
							// gets ChengeAnchorFinish and SetThumbID becomes 4. -1 means none
							// before.
							this.AnchorPositionList[i].AnchorChenge(_status.ThumbObject.GetComponent<tk2dSprite>());

							if ((_status.SetThumbID != i))
							{
								if (_status.SetThumbID != -1)
								{
									this.AnchorPositionList[_status.SetThumbID].ChengeAnchorFinish();
								}
							}
							_status.SetThumbID		= i;
						}
					}
					else if ((this.AnchorPositionList[i].ChengeAnchorFlg == true) &&
							 (_status.ThumbObject != null))
					{
						tk2dSprite											sprite;
						tk2dSpriteCollectionData							collect;
						string												spriteKey;

						// Reached only while a load coroutine is still running and the change flag
						// is set. With no coroutine, failing both branches above would mean the
						// flag is false. So the placeholder sprite shows until the load ends.
						sprite												= _status.ThumbObject.GetComponent<tk2dSprite>();
						RodFactory _rf										= AbstractManager<RodFactory>.GetInstance();
						_rf.GetDummyItemThumbnail(out collect, out spriteKey);
						sprite.SetSprite(collect, spriteKey);

					}

					// 操作可能にする
					if (Status[i].BaseStatus.SeriesStage == 0)
					{
						// Stage 0 shows the base panel and hides the sub-panel.
						_status.RodPanelBaseInfo.gameObject.SetActive(true);
						_status.RodPanelSubInfo.gameObject.SetActive(false);
						if (_status.VariableObject != null)
						{
							// The frame follows the visible panel. Its position and scale are
							// reset after reparenting so it sits at the thumb anchor's origin at
							// unit scale.
							_status.VariableObject.transform.parent			= _status.RodPanelBaseInfo.RodThumbAnchor.transform;
							_status.VariableObject.transform.localPosition	= Vector3.zero;
							_status.VariableObject.transform.localScale		= Vector3.one;
						}
					}
					else
					{
						// Any stage other than 0 shows the sub-panel and moves the frame there,
						// away from the base panel where InitCreateCoroutine put it.
						_status.RodPanelBaseInfo.gameObject.SetActive(false);
						_status.RodPanelSubInfo.gameObject.SetActive(true);
						if (_status.VariableObject != null)
						{
							_status.VariableObject.transform.parent			= _status.RodPanelSubInfo.RodThumbAnchor.transform;
							_status.VariableObject.transform.localPosition	= Vector3.zero;
							_status.VariableObject.transform.localScale		= Vector3.one;
						}
					}

					// タッチイベントに引数追加
					HomeInnerTransitionModel	model	= _status.TransModel[0];
					// Both models get the same master ID, so pressing whichever panel is visible
					// opens the window for the rod shown now.
					model.DownButtonSpecialArguments	= new int[]{Status[i].BaseStatus.RodMasterID};
					model								= _status.TransModel[1];
					model.DownButtonSpecialArguments	= new int[]{Status[i].BaseStatus.RodMasterID};
				}
			}
		}
	}

	/// <summary>
	/// ビューオブジェクトを更新
	/// </summary>
	/// <param name="Status"></param>
	/// <param name="ChangeFlg"></param>
	private void ObjectViewRefresh(RodBoxInfo[] Status, bool ChangeFlg)
	{
		// 装備しているアイテムのIDを取得
		UnitInfo	playerUnitIconParam		= AbstractManager<PlayerInfoManager>.GetInstance().GetNowSelectUnitInfo();
		// The selected unit's rod ID. A row shows its equip marker only when its master ID
		// matches.
		int			_UseID					= playerUnitIconParam.RodID;

		// ビューに登録してあるオブジェクトの替わりにこちらを弄る
		for (int i = 0; i < this.AnchorPositionList.Count; i++)
		{
			// Activeチェックを通ったもののみ
			if (this.AnchorPositionList[i].GetActive == true)
			{
				// 親のアンカーを取得
				int	Anchor	= this.AnchorPositionList[i].AnchorID;
				// Positions with AnchorID -1 have no view and are skipped.
				if (Anchor != -1)
				{
					// 進化前
					if (Status[i].BaseStatus.SeriesStage == 0)
					{
						// Stage 0 rows fill the base panel: name, leader-skill name and
						// description, and power. The rank text is set only on the sub-panel.
						HomeRodPanelBase _panel	= ViewObject[Anchor].RodPanelBaseInfo;
						for (int j = 0; j < _panel.RodNameText.Length; j++)
						{
							_panel.RodNameText[j].text					= Status[i].BaseStatus.RodName;
						}
						int											skillId	= Status[i].BaseStatus.LeaderSkillID;
						PlayerPassiveSkillParam						skill	= AbstractManager<PlayerPassiveSkillManager>.GetInstance().FindLeaderSkillData(skillId);
						for (int j = 0; j < _panel.SeriesNameText.Length; j++)
						{
							_panel.SeriesNameText[j].text				= skill.name;
						}
						// リーダースキル
						for (int j = 0; j < _panel.SkillInfoText.Length; j++)
						{
							_panel.SkillInfoText[j].text				= skill.desc;
						}
						// 強さ
						_panel.RodPower.text							= Status[i].BaseStatus.mgp.ToString();

						// ランクアップ
						RodBoxManager _box								= AbstractManager<RodBoxManager>.GetInstance();
						// Below 10 the badge is always off.
						if (AbstractManager<PlayerInfoManager>.GetInstance().TutorialType >= 10)
						{
							// ここで系統強化へ遷移できるか判定を行う
							int[] _afterId								= Status[i].SeriesAfterRodID;
							// _check turns on the badge. It needs at least one evolution target
							// that is not owned and a material count of at least 1.
							bool _check									= false;
							bool _notOwned								= false;
							for (int j = 0; j < _afterId.Length; j++)
							{
								RodBoxInfo _info						= _box.GetBoxInfo(_afterId[j]);
								// Any target failing CheckSeriesRod sets _notOwned. Example:
								// targets {A, B} with A owned and B not gives true. If every
								// target is owned, or there are no targets, the badge stays off
								// whatever the materials.
								if (_box.CheckSeriesRod(_info.BaseStatus.RodMasterID, _info.BaseStatus.SeriesID, _info.BaseStatus.SeriesNumber) == false)
								{
									// 進化先が所持していない
									_notOwned							= true;
								}
							}
							// どれか一つでも所持していないものが存在していたら
							if (_notOwned == true)
							{
								// With count 0 the badge stays off even when an evolution target
								// is missing.
								int _count								= _box.GetMaterialCheck(Status[i].BaseStatus.RodMasterID);
								if (_count >= 1)
								{
									// チェックをとおった
									_check								= true;
								}
							}
							// ランク解放ウィンドウを開けるようになったら
							_panel.RankUpObject.SetActive(_check);
						}
						else
						{
							_panel.RankUpObject.SetActive(false);
						}

						// 表示切替処理
						_panel.Root1.SetActive(!(ChangeFlg));
						// Exactly one root is active, Root1 for false and Root2 for true.
						_panel.Root2.SetActive( (ChangeFlg));
					}
					// 進展後
					else
					{
						HomeRodPanelSub _panel	= ViewObject[Anchor].RodPanelSubInfo;
						// This branch runs only for stages other than 0, so RankBaseObject is
						// always hidden and RankSeriesObject always shown here.
						_panel.RankBaseObject.SetActive(Status[i].BaseStatus.SeriesStage == 0);
						_panel.RankSeriesObject.SetActive(Status[i].BaseStatus.SeriesStage != 0);
						for (int j = 0; j < _panel.RodNameText.Length; j++)
						{
							_panel.RodNameText[j].text				= Status[i].BaseStatus.RodName;
						}
						int										skillId	= Status[i].BaseStatus.LeaderSkillID;
						PlayerPassiveSkillParam						skill	= AbstractManager<PlayerPassiveSkillManager>.GetInstance().FindLeaderSkillData(skillId);
						for (int j = 0; j < _panel.SeriesNameText.Length; j++)
						{
							_panel.SeriesNameText[j].text				= skill.name;
						}
						// リーダースキル
						for (int j = 0; j < _panel.SkillInfoText.Length; j++)
						{
							_panel.SkillInfoText[j].text				= skill.desc;
						}
						// ランク
						_panel.RankText.text							= Status[i].BaseStatus.SeriesStage.ToString();
						// 強さ
						_panel.PowerText.text							= Status[i].BaseStatus.mgp.ToString();

						// 表示切替処理
						_panel.Root1.SetActive(!(ChangeFlg));
						_panel.Root2.SetActive( (ChangeFlg));

						// ランクアップ
						bool										Active;
						Active											= false;
						RodBoxManager _box								= AbstractManager<RodBoxManager>.GetInstance();
						// On the sub-panel the badge depends only on a material count of at least
						// 1, with no tutorial or ownership test.
						int _count										= _box.GetMaterialCheck(Status[i].BaseStatus.RodMasterID);
						if (_count >= 1)
						{
							// チェックをとおった
							Active										= true;
						}
						// Set on every pass, so the badge also turns off when the count drops to
						// 0.
						_panel.RankUpObject.SetActive(Active);
					}
					// フレームの情報を設定
					if (ViewObject[Anchor].RodFrameInfo != null)
					{
						// Sets the frame element from the rod attribute and the equip marker from
						// the selected unit's rod ID. Skipped when the frame failed to load.
						SetElement(ViewObject[Anchor].RodFrameInfo.FrameElement, Status[i].BaseStatus.RodAttribute);

						// 装備中オブジェクトを有効にするか判定
						ViewObject[Anchor].RodFrameInfo.EquipObject.SetActive((Status[i].BaseStatus.RodMasterID == _UseID));
					}
				}
			}
		}
	}
	#endregion
	#region Class Method
	/// <summary>
	/// アクティヴ更新処理
	/// </summary>
	/// <param name="minX"></param>
	/// <param name="maxX"></param>
	/// <param name="minY"></param>
	/// <param name="maxY"></param>
	public override void ActiveUpdate(float minX = 0, float maxX = 1, float minY = 0, float maxY = 1)
	{
		// ベース処理
		base.ActiveUpdate(minX, maxX, minY, maxY);

		// アイコンを生成
		this.CreateObjectThumbnail(Status);

		// ビューオブジェクトを更新
		this.ObjectViewRefresh(Status, ChageInfo);
	}
	#endregion
}
