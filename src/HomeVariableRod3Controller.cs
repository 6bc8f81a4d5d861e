/*
 * Builds a list of rod panels, each with one sub-panel and one frame per anchor of the base
 * controller, and refreshes their contents. SetCreateObjects starts a coroutine that stores the
 * status array and display flag in fields. If a graphics refresh is asked for and no anchors exist
 * yet, it creates the anchors, waits for InitCreateCoroutine to load the parts, registers the
 * buttons and runs ActiveUpdate. ActiveUpdate first runs the base pass, then fills thumbnails and
 * texts for the anchor positions that passed the active check. Data is picked by position index,
 * while the view is picked by that position's AnchorID.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// VariableObjectのコントローラークラス
/// </summary>
public class HomeVariableRod3Controller : HomeVariableControllerBase
{
	#region Member variables
	/// <summary>
	/// Read by ActiveUpdate rather than passed in. Entry i belongs to AnchorPositionList entry i,
	/// so every active position must have a matching entry.
	/// </summary>
	private	RodBoxInfo[]	Status;			// アンカーポジション用ステータス
	/// <summary>
	/// Passed to ObjectViewRefresh as ChangeFlg. false shows each panel's Root1 and true shows its
	/// Root2.
	/// </summary>
	private	bool			ChageInfo;		// オプション表示情報
	#endregion
	#region Constructor destructor
	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="m"></param>
	/// <param name="CoroutineObj"></param>
	public HomeVariableRod3Controller(HomeVariableModel m, MonoBehaviour CoroutineObj) : base(m, CoroutineObj)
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
		// Stored before anything else because the ActiveUpdate call below reads these fields, not
		// the parameters.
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
					// Waits one frame per pass until InitCreateCoroutine calls its handler, which
					// clears loop.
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

		// Reached on every path through this coroutine: no refresh, first build, or anchors
		// already present.
		Finish();
	}
	
		/// <summary>
	/// 初期生成後のコルーチン
	/// </summary>
	/// <returns></returns>
	private IEnumerator InitCreateCoroutine(Handler Finish)
	{
		// Emptied so that one entry per anchor is appended in AnchorList order during the loop
		// below.
		this.ViewObject.Clear();
		GameObject SubPanelObj				= null;
		GameObject FrameObj					= null;
		bool	loop2						= false;
		bool	loop3						= false;
		RodFrameModel	MonsterFrameModel	= null;

		// 生成数が取得した数よりも少ない場合
		for (int i = 0; i < this.AnchorList.Count; i++)
		{
			// ロードが完了したらループを抜ける
			loop2						= true;
			// Both flags are raised before the loads start. Each load callback clears its own
			// flag, and the wait below ends only when both are down.
			loop3						= true;
			// Reset each pass so that a failed frame load leaves null here instead of the previous
			// anchor's frame and model.
			FrameObj					= null;
			MonsterFrameModel			= null;

			HomeFactory	homeFactory	= AbstractManager<HomeFactory>.GetInstance();
			// Loads the sub-panel part asynchronously. The callback stores the instance and clears
			// loop2.
			homeFactory.CreatePartsObjectModel(HomePartsPfefabsModel.PartsName.RodPanelSubParts, delegate(GameObject b) { SubPanelObj = b; loop2 = false; });

			RodFactory	rodFactory	= AbstractManager<RodFactory>.GetInstance();
			// The second delegate also clears loop3, so a failed frame load still ends the wait,
			// with FrameObj left null.
			rodFactory.CreateFrame(delegate(GameObject b) { FrameObj = b; loop3 = false; }, delegate() { loop3 = false; });

			// ロード終了状態まで実行
			while ((loop2 == true) || (loop3 == true))
			{
				// Anchors are handled one at a time, so each one costs at least one frame even
				// when its loads finish at once.
				yield return 0;
			}

			// ビューオブジェクトを記録する
			HomeRodPanelSub panels						= null;
			if (SubPanelObj != null)
			{
				panels									= SubPanelObj.GetComponent<HomeRodPanelSub>();
				// Reparenting and then resetting the local position and scale puts the panel at
				// its anchor's origin at unit scale. ChangeLayer puts it on the anchor's layer.
				SubPanelObj.transform.parent			= this.AnchorList[i].transform;
				SubPanelObj.transform.localPosition		= Vector3.zero;
				SubPanelObj.transform.localScale		= Vector3.one;
				SubPanelObj.ChangeLayer(this.AnchorList[i].layer);
			}
			if (FrameObj != null)
			{
				FrameObj.ChangeLayer(this.AnchorList[i].layer);
				// The frame sits inside the sub-panel's thumb anchor and takes the anchor's layer.
				FrameObj.transform.parent				= panels.RodThumbAnchor.transform;
				FrameObj.transform.localPosition		= new Vector3(0, 0, 0);
				FrameObj.transform.localScale			= Vector3.one;
				MonsterFrameModel						= FrameObj.GetComponent<RodFrameModel>();
			}
			// サムネイル配置用アンカー
			GameObject	ThumbObject						= new GameObject();
			// An empty object carrying a tk2dSprite acts as the thumbnail holder.
			// CreateObjectThumbnail later takes this sprite for AnchorChenge or for the
			// placeholder image.
			ThumbObject.AddComponent<tk2dSprite>();
			// Without a frame model the holder gets no parent.
			if (MonsterFrameModel != null)
			{
				ThumbObject.transform.parent			= MonsterFrameModel.ThumbAnchor.transform;
			}
			// Always the newest entry, so Count-1 below refers to the view for anchor i.
			this.ViewObject.Add(new VariableObjectStatus());
			this.ViewObject[this.ViewObject.Count-1].VariableObject		= FrameObj;
			this.ViewObject[this.ViewObject.Count-1].RodFrameInfo	= MonsterFrameModel;
			this.ViewObject[this.ViewObject.Count-1].RodPanelSubInfo	= panels;
			this.ViewObject[this.ViewObject.Count-1].ThumbObject		= ThumbObject;
			// Uses the same inner camera that the constructor registers for the active check.
			panels.Collider.viewCamera					= AbstractManager<WindowManager>.GetInstance().GetInnerCamera();
			// Stays hidden until CreateObjectThumbnail finds a rod with a graphic ID other than -1
			// at a position using this view.
			panels.gameObject.SetActive(false);

			// タッチイベント追加
			HomeInnerTransitionModel model	= new HomeInnerTransitionModel();
			// Pressing the sub-panel plays sound 2 and fires the RodIconWindowMode command.
			// Holding fires no command (-1). The arguments stay null here and are filled later
			// with the rod master ID. This model is TransModel[0].
			model.Button					= panels.Collider;
			model.DownStateID				= 0;
			model.DownSoundID				= 2;
			model.DownType					= HomeFactory.HomeScreenType.none;
			model.DownButtonSpecialCommandID	= (int)BaseFade.ButtonSpecialEvent.RodIconWindowMode;
			model.DownButtonSpecialArguments	= null;
			model.HoldStateID				= 0;
			model.HoldType					= HomeFactory.HomeScreenType.none;
			model.HoldButtonSpecialCommandID	= -1;
			model.HoldButtonSpecialArguments	= null;
			this.ViewObject[this.ViewObject.Count-1].TransModel.Add(model);
		}

		// Clears loop in GraphicRefleshCoroutine, which lets it go on to AddButtons.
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
				// Position i chooses the data and AnchorID chooses the created view that shows it,
				// so one view can serve different positions over time.
				int			Anchor				= this.AnchorPositionList[i].AnchorID;
				VariableObjectStatus _status	= this.ViewObject[Anchor];

				// A graphic ID of -1 skips the position entirely: no thumbnail, no activation and
				// no button arguments.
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
							// The view's sprite is handed to this position. If the view last
							// served another position, that position gets ChengeAnchorFinish.
							// Example: the view was showing position 3 and is now used for 5, so
							// position 3 is finished and SetThumbID becomes 5. -1 means no earlier
							// position.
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

						// Only reached while a load coroutine is still running and the change flag
						// is set. With no coroutine, failing both branches above means SetObject
						// is true and the flag is false. So the placeholder thumbnail fills the
						// gap until the load ends.
						sprite												= _status.ThumbObject.GetComponent<tk2dSprite>();
						RodFactory _rf										= AbstractManager<RodFactory>.GetInstance();
						_rf.GetDummyItemThumbnail(out collect, out spriteKey);
						sprite.SetSprite(collect, spriteKey);

					}

					// 操作可能にする
					_status.RodPanelSubInfo.gameObject.SetActive(true);

					// タッチイベントに引数追加
					HomeInnerTransitionModel	model	= _status.TransModel[0];
					// Rebuilt on every pass, so a press sends the master ID of the rod currently
					// shown in this view.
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
		// The selected unit's rod ID. Each row shows its EquipObject only when its master ID
		// equals this.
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
					HomeRodPanelSub _panel	= ViewObject[Anchor].RodPanelSubInfo;
					for (int j = 0; j < _panel.RodNameText.Length; j++)
					{
						_panel.RodNameText[j].text				= Status[i].BaseStatus.RodName;
					}
					int										skillId	= Status[i].BaseStatus.LeaderSkillID;
					// The leader skill's name fills every series-name text and its description
					// fills every skill-info text.
					PlayerPassiveSkillParam					skill	= AbstractManager<PlayerPassiveSkillManager>.GetInstance().FindLeaderSkillData(skillId);
					for (int j = 0; j < _panel.SeriesNameText.Length; j++)
					{
						_panel.SeriesNameText[j].text			= skill.name;
					}
					// リーダースキル
					for (int j = 0; j < _panel.SkillInfoText.Length; j++)
					{
						_panel.SkillInfoText[j].text			= skill.desc;
					}
					// ランク
					_panel.RankText.text						= Status[i].BaseStatus.GetSeriesText();
					// 強さ
					_panel.PowerText.text						= Status[i].BaseStatus.mgp.ToString();

					// 表示切替処理
					_panel.Root1.SetActive(!(ChangeFlg ));
					// Exactly one of the two roots is active: Root1 when the flag is false, Root2
					// when it is true.
					_panel.Root2.SetActive( (ChangeFlg ));

					// ランクアップ
					bool										Active;
					Active										= false;
					RodBoxManager _box							= AbstractManager<RodBoxManager>.GetInstance();
					// The rank-up badge follows GetAfterMaterialCheck for this master ID.
					Active										= _box.GetAfterMaterialCheck(Status[i].BaseStatus.RodMasterID);
					if (Active == true)
					{
						// SetActive is only called when the badge is not already active. Otherwise
						// it is switched off.
						if (_panel.RankUpObject.activeSelf != true)
						{
							_panel.RankUpObject.SetActive(true);
						}
					}
					else
					{
						_panel.RankUpObject.SetActive(false);
					}
					// フレームの情報を設定
					if (ViewObject[Anchor].RodFrameInfo != null)
					{
						// Sets the frame element from the rod attribute. Skipped when the frame
						// failed to load.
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
