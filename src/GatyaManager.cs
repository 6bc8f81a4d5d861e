/*
 * Runs the gacha screen's data: it fetches the machine list from the server, picks the machine for
 * a requested type, loads that machine's prize and recommendation detail, submits draws, stores
 * their results and tracks step-up progress. InitializeConnect must finish first, because
 * InitializeGatyaInformation, GetSpecialGachaMaster, GetBannerNameByMasters and the step-up
 * properties all read GatyaListData. InitializeGatyaInformation sets mNowMaster and the step
 * state, then GetGachaDetailCoroutine fills the prize, recommendation and world-progress data that
 * the display getters read. GatyaStart posts a draw using mNowMaster and the applied attribute,
 * and stores the results in ObtainingPrizeList. Each server call runs in a coroutine that polls a
 * flag set by the API callbacks and retries according to the ErrorCheck choice.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class GatyaManager : AbstractManager<GatyaManager> {
	/// <summary>
	/// Values match GachaMasters.GachaType, so an int type from a caller is cast straight to this
	/// enum.
	/// </summary>
	public enum GatyaType
	{
		Normal		= 1,
		Special		= 3,
		Story		= 4,
		Tutorial	= 6,
	};

	public enum PaymentType {
		Money		= 1,
		Stone		= 2,
	}

	/// <summary>
	/// The stone type of a draw (GetNowStoneType): 0 spends free or paid stones, 1 paid stones only.
	/// </summary>
	public enum StoneType
	{
		NORMAL,
		PLATINUM,
	}

	private const string PossessionStonesText	= "所持緋石 無償：{0} 有償：{1}";

	//ガチャリストのデータ (GachaGetList)
	private GachaGetListReceived GatyaListData = null;
	private List< PrizeMonsterStatus >	ObtainingPrizeList = null;
	//ガチャマスター (ガチャタイプ選択時に渡される)
	private GachaMasters mNowMaster = null;
	//サーバーに送る属性
	private int selectAttrIndex = 0;
	/// <summary>
	/// Set from the Count passed to GatyaStart, and only when a machine is selected.
	/// </summary>
	private int gatyaCount = 0;
	/// <summary>
	/// Keeps the stone type passed to the latest GatyaStart call after the draw, so GetNowStoneType
	/// can report it.
	/// </summary>
	private int use_stone_type = 0;
	/// <summary>
	/// Holds a pending attribute choice; the server only sees it after ApplySelectAttrIndex copies
	/// it into selectAttrIndex.
	/// </summary>
	public int SelectAttributeLocal { get; private set; }
	// ガチャ種別.
	private GatyaType gatyaType = new GatyaType();
	//　選択された属性 ＞ 0:non, 1:赤, 2:青, 3:緑, 4:黄色, 5:白,　6:黒
	public int SelectAttributeIndex
	{
		get{ return selectAttrIndex; }
	}

	/// <summary>
	/// Call this before UpdateGatyaInformation or GatyaStart, because both post
	/// SelectAttributeIndex and not the local choice.
	/// </summary>
	public void ApplySelectAttrIndex() { selectAttrIndex = SelectAttributeLocal; }
	public void SetSelectAttributeLocal(int idx) { SelectAttributeLocal = idx; }

	/// <summary>
	/// ガチャを回す単体回数
	/// </summary>
	public int GetGatyaCount()
	{
		return gatyaCount;
	}

	/// <summary>
	/// 消費する通貨のタイプ
	/// </summary>
	public int GetNowStoneType ()
	{
		return this.use_stone_type;
	}
	/// <summary>
	/// ガチャの種類を返す
	/// </summary>
	public GatyaType GetGatyaType{
		get{ return gatyaType; }
	}
	/// <summary>
	/// ガチャのスキップ情報の取得と更新
	/// </summary>
	public bool GatyaSkipFlg{
		get;
		set;
	}

	/// <summary>
	/// ガチャ演出の開始位置
	/// </summary>
	public int GatyaResultOpenIndex{
		get;
		private set;
	}
	// 掲示板のページ番号
	private int recommendPageIndex = 0;
	private int bannerPageIndex = 0;

	public int GetRecommendPageIndex
	{
		get{ return recommendPageIndex; }
	}
	/// <summary>
	/// Reads mGachaRecommendDict, which stays null until a detail request succeeds, so this throws
	/// if read earlier or after GachaFinalize.
	/// </summary>
	public int RecommendPageMax
	{
		get{ return mGachaRecommendDict.Count; }
	}

	public int GetBannerPageIndex {
		get { return bannerPageIndex; }
	}

	public int BannerPageMax {
		get { return BannerNameDict.Count; }
	}


	/// <summary>
	///  ガチャのエラーチェック用
	/// </summary>
	public bool GachaError
	{
		get;
		private set;
	}
	/// <summary>
	///  このガチャが持ってるギミックの最大レアリティ
	/// </summary>
	public int MaxRarity
	{
		get;
		private set;
	}
	/// <summary>
	/// Keys run 0..n-1 in the order InitilalizeCoroutine adds banners, which lets AddBannerIndex
	/// wrap over them as page numbers.
	/// </summary>
	public Dictionary < int, string >	BannerNameDict = null;
	/// <summary>
	/// 最終ガチャプレイ時間
	/// </summary>
	public DateTime? LastActionDatetime;

	// ガチャ詳細表示で使用するデータ
	private Dictionary< int, GachaDetailInfo >	mGachaDetailInformations = null;
	/// <summary>
	/// Filled from the detail response and read by AddGachaDetaiInformations to decide whether each
	/// prize is open.
	/// </summary>
	private CMergeUserQuestProgresses[] mWorldProgresses = null;
	//ガチャ掲示板情報  ＞  変数設定
	private Dictionary< int, GachaRecommendUnit > mGachaRecommendDict = null;
	/// <summary>
	/// Stepupガチャかどうか
	/// </summary>
	private bool mIsStepupGacha = false;
	private List<StepUpGachaMasters> mStepupGroupList = null;
	/// <summary>
	/// 現在のステップ情報を保持するマネージャ
	/// </summary>
	private CUserGachaStepManagers[] UserStepManagers{
		// Reads through GatyaListData, so this throws unless the machine list has been loaded.
		get{ return GatyaListData.UserGachaStepManager; }
	}
	/// <summary>
	/// ステップアップ情報マスター
	/// </summary>
	private StepUpGachaMasters[] StepupMasters{
		get{ return GatyaListData.StepUpGachaMasterArray; }
	}
	/// <summary>
	/// 現在のステップマックスナンバー
	/// </summary>
	private int mMaxStepNumber = 0;
	/// <summary>
	/// 現在のステップナンバー
	/// </summary>
	public int NowGachaStep{ get; private set; }
	/// <summary>
	/// 現在のステップに使用するガチャマスター
	/// </summary>
	public StepUpGachaMasters NowStepupGachaMaster{ get; private set; }
	/// <summary>
	/// 一つ前のステップに使用していたガチャマスター
	/// </summary>
	public StepUpGachaMasters OldStepGachaMaster{ get; private set; }

	/// <summary>
	/// ステップアップガチャかどうか
	/// </summary>
	public bool IsStepupGacha{
		get{ return mIsStepupGacha; }
	}

	/// <summary>
	/// BannerNameDict is created here because InitilalizeCoroutine calls Clear on it rather than
	/// creating it.
	/// </summary>
	void Awake()
	{
		selectAttrIndex = 0;
		SelectAttributeLocal = 0;
		GatyaResultOpenIndex = 0;
		bannerPageIndex = 0;
		BannerNameDict = new Dictionary <int, string>();
	}

	/// <summary>
	///  応答待ちして取得
	/// </summary>
	public void InitializeConnect(Handler Finish)
	{
		StartCoroutine( InitilalizeCoroutine(Finish) );
	}
	/// <summary>
	/// Repeats the list request until it succeeds, or until the error dialog returns BackToTitle or
	/// None.
	/// </summary>
	private IEnumerator InitilalizeCoroutine( Handler Finish )
	{
		bool loop = true;
		int errornum = 0;
		while (true)
		{
			loop = true;
			errornum = 0;
			AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
			AbstractManager<APIManager>.GetInstance().GachaGetList(
				( GachaGetListReceived receive ) =>
				{
					GatyaListData = receive;

					loop = false;       //ループの終了
				},
				( int error ) =>
				{
					errornum = error;       // エラー結果をセット

					loop = false;       //ループの終了
				},
				new GachaGetListPost()
			);

			// Yields one frame at a time until either API callback clears loop.
			while (loop) { yield return 0; }
			if ( errornum == 0 )
			{
				break;
			}

			//------------以下、エラー処理------------
			bool e_loop = true;
			ErrorExecute retry = ErrorExecute.None;
			AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck( errornum, (ErrorExecute x) =>
				{
					retry = x;
					e_loop = false;
				} );
			while (e_loop) { yield return 0; }

			// Shows the connection message again before a retry or an exit.
			AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();

			// BackToTitle ends the coroutine without calling Finish; None gives up with errornum
			// still set; any other choice sends the request again.
			if ( retry == ErrorExecute.BackToTitle )
			{
				yield break;
			}
			else if ( retry == ErrorExecute.None )
			{
				break;
			}
			//--------- ここまで、エラー処理-------------
		}

		// エラーはない場合
		if ( errornum == 0 ) {
			if (GatyaListData != null) {
				int cnt = 0;
				// Two passes give Special (type 3) banners the lowest keys, then the other types
				// except Tutorial (6); machines with an empty file name are skipped. For machine
				// types [1, 3, 4], all with banners, the keys are 0 for type 3, 1 for type 1 and 2
				// for type 4.
				BannerNameDict.Clear ();
				for (int i = 0; i < GatyaListData.GachaMachineArray.Length; i++) {
					if (GatyaListData.GachaMachineArray [i].GachaType == 3 && GatyaListData.GachaMachineArray [i].BannerReferenceFileName != string.Empty) {
						BannerNameDict.Add (cnt, GatyaListData.GachaMachineArray [i].BannerReferenceFileName);
						cnt++;
					}
				}
				for (int i = 0; i < GatyaListData.GachaMachineArray.Length; i++) {
					if (GatyaListData.GachaMachineArray [i].GachaType != 6 && GatyaListData.GachaMachineArray [i].GachaType != 3 && GatyaListData.GachaMachineArray [i].BannerReferenceFileName != string.Empty) {
						BannerNameDict.Add (cnt, GatyaListData.GachaMachineArray [i].BannerReferenceFileName);
						cnt++;
					}
				}
			}
			// Finish runs both on success and after giving up on an error, so a caller can only
			// tell them apart through the data that was loaded.
			Finish ();
		} else {
			Finish ();
		}
	}



	/// <summary>
	/// ガチャ クリア
	/// </summary>
	public void GachaFinalize()
	{
		GatyaListData = null;
		mNowMaster = null;
		mWorldProgresses = null;

		if ( ObtainingPrizeList != null )
		{
			ObtainingPrizeList.Clear();
			ObtainingPrizeList = null;
		}

		if ( mGachaDetailInformations != null )
		{
			mGachaDetailInformations.Clear();
			mGachaDetailInformations = null;
		}

		if ( mGachaRecommendDict != null )
		{
			mGachaRecommendDict.Clear ();
			mGachaRecommendDict = null;
		}
	}



	/// <summary>
	/// Resets the page and attribute state, selects the machine for the type, sets up step-up data,
	/// and then loads that machine's detail with attribute 0 and no thumbnails.
	/// </summary>
	public void InitializeGatyaInformation(int type, HandlerBoolean Finish)
	{
		gatyaType = (GatyaType)type;
		recommendPageIndex = 0;
		selectAttrIndex = 0;
		SelectAttributeLocal = 0;
		bannerPageIndex = 0;

		mNowMaster = null;
		// ガチャデータ一覧からガチャの種類に合わせて必要なガチャデータを取得
		// ここで直接ステップのチェック
		mIsStepupGacha = false;
		// The loop does not stop at the first match, so when several machines share a type the
		// last one is used.
		for (int i = 0; i < GatyaListData.GachaMachineArray.Length; i++)
		{
			if ( type == GatyaListData.GachaMachineArray[ i ].GachaType )
			{
				mNowMaster = GatyaListData.GachaMachineArray[i];
				mIsStepupGacha = mNowMaster.StepUpGachaMastersGroupId != 0;
			}
		}
		// The step state is cleared before StepupGachaSettings so that a machine without a step
		// group keeps step 0 and no step master.
		NowGachaStep = 0;
		NowStepupGachaMaster = null;
		// ステップ数の生成オペレーションを別関数に
		if (mIsStepupGacha) {
			StepupGachaSettings (mNowMaster);
		}
		// With no machine of this type, Finish(false) is called synchronously and no request is
		// sent.
		if ( mNowMaster != null )
		{
			StartCoroutine( GetGachaDetailCoroutine(mNowMaster.Id, 0, false, Finish) );
		}
		else
		{
			Finish( false );
		}
	}


	/// <summary>
	/// SpecialGatyaに属性を載せてデータを再取得、詳細取得時にマスター飛ばすために流用
	/// </summary>
	/// <param name="Finish">Finish.</param>
	public void UpdateGatyaInformation(HandlerBoolean Finish)
	{
		// Needs mNowMaster to be set; it reloads detail with the applied attribute and, through
		// grap_load, also preloads thumbnails.
		StartCoroutine( GetGachaDetailCoroutine(mNowMaster.Id, SelectAttributeIndex, true, Finish) );
	}

	/// <summary>
	/// サーバーと通信してガチャ情報を取得
	/// </summary>
	/// <param name="master_id" type="int">Master identifier.​​ガチャマスタID</param>
	/// <param name="attribute" type="int">Attribute.​​属性マスタID</param>
	/// <param name="grap_load" type="bool">If set to <c>true</c> grap load.​</param>
	/// <param name="Finish" type="HandlerBoolean">Handler.​​Handler.</param>
	private IEnumerator GetGachaDetailCoroutine( int master_id, int attribute, bool grap_load, HandlerBoolean Finish )
	{
		bool isOpen = true;
		//サーバーから受け取るデータ
		GachaGetDetailReceived gacha_detail = null;
		//サーバーに送るデータ
		GachaGetDetailPost gacha_detail_post = new GachaGetDetailPost();

		gacha_detail_post.SetGachaMastersID( master_id );
		gacha_detail_post.SetAttributeMastersId( attribute );

		int error = 0;
		while ( true )
		{
			error = 0;
			bool loop = true;

			AbstractManager<APIManager>.GetInstance().GachaGetDetail(
				( GachaGetDetailReceived receive ) =>
				{
					gacha_detail = receive;

					loop = false;       //ループの終了
				},
				( int x ) =>
				{
					error = x;       // エラー結果をセット

					loop = false;       //ループの終了
				},
				gacha_detail_post
			);

			while ( loop ) { yield return 0; }

			// The loading window is closed on success; after an error it is closed once the dialog
			// has been answered.
			if ( error == 0 )
			{
				//Loading Close
				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
				break;
			}

			//------------以下、エラー処理------------
			bool wait = true;
			ErrorExecute retry = ErrorExecute.None;

			AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck(
				error,
				(ErrorExecute x) => {
					retry = x;
					wait = false;
				}
			);

			while (wait) { yield return 0; }

			//Loading Close
			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

			if ( retry == ErrorExecute.BackToTitle ){
				yield break;
			}
			else if ( retry == ErrorExecute.None ) {
				break;
			}
			// Any choice other than BackToTitle or None retries, and shows the connection message
			// first.
			AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
		}

		// エラーはない場合
		if ( error == 0 )
		{
			if ( gacha_detail != null )
			{
				// World progress has to be stored before the prize loops, because
				// AddGachaDetaiInformations reads it to fill IsOpen.
				isOpen = true;

				// 各排出一覧で開放条件に必要なワールドの取得
				mWorldProgresses = gacha_detail.MergeUserQuestProgresses;

				//最終プレイ時間
				if (gacha_detail.UserCompensationGachaManager != null) {
					LastActionDatetime = gacha_detail.UserCompensationGachaManager.LastActionDatetime;
				} else {
					LastActionDatetime = null;
				}

				// ここでガチャで排出可能なモンスターデータを作成しておく
				if ( mGachaDetailInformations == null )
				{
					mGachaDetailInformations = new Dictionary< int, GachaDetailInfo >();
				}
				else
				{
					mGachaDetailInformations.Clear();
				}
				// 通常ガチャなら
				if (!mIsStepupGacha) {
					// MaxRarity restarts at 1 and only rises for open prizes; if the prize list is
					// null, the previous MaxRarity is kept.
					if (gacha_detail.GachaPrizeUnitList != null) {
						MaxRarity = 1;
						for (int i = 0; i < gacha_detail.GachaPrizeUnitList.Length; i++) {
							AddGachaDetaiInformations (gacha_detail.GachaPrizeUnitList [i]);
						}
					}
				} else {
					// Step-up machines take their prizes from the step-up list instead of the
					// normal one.
					if (gacha_detail.StepUpGachaPrizeUnitList != null) {
						MaxRarity = 1;
						for (int i = 0; i < gacha_detail.StepUpGachaPrizeUnitList.Length; i++) {
							AddGachaDetaiInformations (gacha_detail.StepUpGachaPrizeUnitList [i]);
						}
					}
				}
				// ガチャ掲示板用情報を作成.
				if (mGachaRecommendDict == null) {
					mGachaRecommendDict = new Dictionary< int, GachaRecommendUnit >();
				} else {
					mGachaRecommendDict.Clear ();
				}
					
				if (gacha_detail.GachaRecommendedUnitMaster != null) {
					for (int i = 0; i < gacha_detail.GachaRecommendedUnitMaster.Length; i++) {
						GachaRecommendUnit recommend = new GachaRecommendUnit (
							                               gacha_detail.GachaRecommendedUnitMaster [i].AlbumNo,
							                               gacha_detail.GachaRecommendedUnitMaster [i].FlavorText
						                               );
						// The array index is the key, so the page indexes 0..Count-1 used by
						// AddPageIndex line up with the entries.
						mGachaRecommendDict.Add (i, recommend);
					}
				}

				if( grap_load )
				{
					// 排出一覧で使用するサムネイルのプレハブを取得しておく
					AbstractManager<DialogMessageManager>.GetInstance().Message_Loading();
					bool wait = true;
					// The thumbnails are requested by graphic ID, which is the key of the detail
					// dictionary.
					List< int > graphicIds = new List< int >( mGachaDetailInformations.Keys );
					AbstractManager<MonsterFactory>.GetInstance().LoadThumbnail(
						graphicIds.ToArray(),
						()=>
						{
							wait = false;
						}
					);
					while (wait) { yield return 0; }
					graphicIds.Clear ();

					AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
				}
			}
			else
			{
				isOpen = false;
			}
		}
		else
		{
			isOpen = false;
		}
		// Finish(true) is reached only when a detail response arrived; BackToTitle exits earlier
		// without calling Finish.
		Finish.Invoke( isOpen );
	}


	/// <summary>
	/// スペシャルガチャのマスターを返す.
	/// </summary>
	public GachaMasters GetSpecialGachaMaster()
	{
		// Returns the first Special machine in list order, or null if there is none.
		foreach ( GachaMasters m in GatyaListData.GachaMachineArray )
		{
			if ( m.GachaType ==  (int)GatyaType.Special )
			{
				return m;
			}
		}
		return null;
	}

	/// <summary>
	/// ガチャを開始した時の情報をもとに開始
	/// </summary>
	public void GatyaStart(int Count, int stoneType, Handler Finish, Handler Error)
	{
		StartCoroutine( GatyaStartCoroutine( Count, stoneType, Finish, Error ) );
	}
	/// <summary>
	/// Builds the draw post from mNowMaster, sends it with the error-retry loop, applies the result
	/// to the player data, then calls Finish or Error.
	/// </summary>
	private IEnumerator GatyaStartCoroutine( int Count, int stoneType, Handler Finish, Handler Error )
	{
		// 送受信データ.
		GachaGetPrizePostBase post = null;

		bool loop = true;
		int errornum = 0;
		bool success = false;

		// マスターデータからPostに
		if ( mNowMaster != null )
		{
			gatyaCount = Count;
			int isSingle = 0;
			// Only multi draws on a step-up machine use the step-up post. For example, Count 10 on
			// a normal machine sends GachaGetPrizePost with isSingle 0, and Count 1 on a step-up
			// machine sends GachaGetPrizePost with isSingle 1.
			if (mIsStepupGacha && Count != 1) {// stepup && multi >> GetPrizeStepup
				post = new GachaGetStepUpPrizePost ();
				isSingle = 0;
			} else {
				post = new GachaGetPrizePost ();
				isSingle = gatyaCount == 1 ? 1 : 0;
			}
			post.SetGachaMastersID( mNowMaster.Id );
			// Posts the applied attribute, so a selection that has not gone through
			// ApplySelectAttrIndex is not sent.
			post.SetAttributeMastersId( SelectAttributeIndex );
			post.SetIsSingleFlag( isSingle );
			post.SetIsCompensationFlag( 0 );

			use_stone_type = stoneType;	//ガチャの消費する金額を渡しておく

			AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
			// ガチャをはじく.
			GachaGetPrizeReceived GatyaResult;
			while ( true )
			{
				errornum = 0;               // エラーチェック用変数に0をセットしておく
				loop = true;               // false:通信終了
				GatyaResult = null;
				AbstractManager<APIManager>.GetInstance().GachaGetPrize(
					( GachaGetPrizeReceived receive ) =>
					{
						GatyaResult = receive;

						//通信終了
						loop = false;
					},
					( int error ) =>
					{
						// エラー結果をセット
						errornum = error;

						//通信終了
						loop = false;
					},
					post
				);

				while ( loop ) { yield return 0; }

				// On success the prizes are stored first, then the player's stones, box units and
				// status are replaced from the same response.
				if ( errornum == 0 )
				{
					//ガチャ結果を登録.
					SetPrizeMonsters( GatyaResult.GachaPrizeArray );
					// 初期化(石)
					AbstractManager<PlayerInfoManager>.GetInstance().InitializeStone( GatyaResult.UserStone );
					AbstractManager<PlayerInfoManager>.GetInstance().InitializeBoxMonster( GatyaResult.UserUnitArray );
					AbstractManager<PlayerInfoManager>.GetInstance().InitializeUserData( GatyaResult.UserStatus );
					success = true;
					break;
				}
				else
				{
					// The loading window is closed before the error dialog opens.
					AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

					//------------以下、エラー処理------------
					bool e_loop = true;
					ErrorExecute retry = ErrorExecute.None;
					AbstractManager<DialogMessageManager>.GetInstance().ErrorCheck( errornum, (ErrorExecute x) =>
						{
							retry = x;
							e_loop = false;
						} );
					while (e_loop) { yield return 0; }

					if ( retry == ErrorExecute.BackToTitle ){
						yield break;
					}
					else if ( retry == ErrorExecute.None ){
						success = false;
						break;
					}
					AbstractManager<DialogMessageManager>.GetInstance().Message_Connection();
					//--------- ここまで、エラー処理-------------
				}
			}
		}
		// If no machine is selected, success stays false and Error is called without any request
		// being sent.
		AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();

		//成功時に通知する.
		if ( success )
		{
			// The step advances only after a successful multi step-up draw, which is the same case
			// that sent the step-up post.
			if (mIsStepupGacha && Count != 1) {
				UpdateStepGacha ();
			}
			Finish();
		}
		else
		{
			Error();
		}
	}

	/// <summary>
	/// ガチャ結果反映.
	/// </summary>
	private void SetPrizeMonsters( GachaPrizeMasters[] _prize_array )
	{
		// The list is replaced even when the array is null, which leaves it empty and sets
		// GachaError.
		ObtainingPrizeList = new List< PrizeMonsterStatus >();
		if ( _prize_array != null )
		{
			GachaError = false;
			List< int >		graphicIdLIst = new List< int >();
			for ( int i = 0; i < _prize_array.Length; i++ )
			{
				PrizeMonsterStatus pms = new PrizeMonsterStatus( i );
				pms.MonsterID		= _prize_array[ i ].UnitMastersId;
				pms.Level			= _prize_array[ i ].Level;
				pms.Hp_Plus			= _prize_array[ i ].PlusHp;
				pms.Atk_Plus		= _prize_array[ i ].PlusAttack;
				pms.Heal_Plus		= _prize_array[ i ].PlusRecovery;
				pms.SkillLv			= _prize_array[ i ].ActiveSkillLv;
				// Server unit numbers start at 1; for example UserUnitsNumber 1 gives BoxId 0.
				pms.BoxId			= _prize_array[ i ].UserUnitsNumber - 1;	// サーバ仕様が1原点ぽいので、管理用にあわせておく

				df_MonsterStatus defines = AbstractManager<MonsterDefineManager>.GetInstance().GetMonsterStatus( pms.MonsterID );	//ここでアルバムid→ハッシュid
				if ( defines != null )
				{
					pms.Defines = defines;
					// Only the first result with a given graphic ID in this draw can be new. If
					// two results share a graphic and both have NewFlag 1, the first is new and
					// the second is not. Results with no definition keep a null Defines and isNew
					// false.
					if ( !graphicIdLIst.Contains( defines.GraphicID ) )
					{
						graphicIdLIst.Add( defines.GraphicID );		// 新規キャラなら

						pms.isNew		= _prize_array[ i ].NewFlag == 1 ? true : false;	// アルバムのNewFlagが1なら新規
					}
					else
					{
						pms.isNew	= false;	// すでにリストにある場合 => なしとして扱う
					}
				}

				ObtainingPrizeList.Add( pms );
			}
			graphicIdLIst.Clear();
			graphicIdLIst = null;
		}
		else
		{
			GachaError = true;
			return;
		}
	}

	/// <summary>
	/// ガチャマスターで突っ込んでデータを返す
	/// </summary>
	/// <returns>The draw gacha master.</returns>
	public GachaMasters GetDrawGachaMaster()
	{
		return mNowMaster;
	}

	/// <summary>
	/// ガチャマスターから1排出での金額を返す
	/// </summary>
	public int GetDrawSpendValue(bool _is_multi)
	{
		// A single draw always costs the machine's SpendValue. A multi draw on a step-up machine
		// costs the current step's value, which requires NowStepupGachaMaster to be set.
		if (!_is_multi)
		{
			return mNowMaster.SpendValue;
		}
		// ステップアップガチャならステップアップガチャ用の値を返す
		if (mNowMaster.StepUpGachaMastersGroupId != 0)
		{
			return NowStepupGachaMaster.MultipleSpendValue;
		}
		return mNowMaster.MultipleSpendValue;
	}

	/// <summary>
	/// 指定のレアリティのモンスターデータリストを返す
	/// </summary>
	/// <param name="min_rarity">レアリティ (0なら全て)</param>
	public List< PrizeMonsterStatus > GetRarityMosters( int min_rarity = 0 )
	{
		// For 0 the stored list itself is returned, not a copy. Any other value keeps only results
		// whose rarity equals it exactly.
		List< PrizeMonsterStatus > mosters = new List< PrizeMonsterStatus >();
		if ( ObtainingPrizeList != null )
		{
			if ( min_rarity == 0 )
			{
				mosters = ObtainingPrizeList;
			}
			else
			{
				for ( int i = 0; i < ObtainingPrizeList.Count; i++ )
				{
					if ( ObtainingPrizeList[ i ].Defines.Rare == min_rarity )
					{
						mosters.Add( ObtainingPrizeList[ i ] );
					}
				}
			}
		}
		return mosters;
	}


	/// <summary>
	/// ガチャ結果以降で
	/// モンスターのステータスを更新しておく。
	/// </summary>
	public void SetPrizeMonsterStatus( PrizeMonsterStatus _pms )
	{
		// Index is the prize's position in the draw result, fixed when it was created; an
		// out-of-range Index is ignored.
		if ( _pms.Index >= 0 && _pms.Index < ObtainingPrizeList.Count )
		{
			ObtainingPrizeList[ _pms.Index ] = _pms;
		}
	}


	/// <summary>
	/// ガチャ結果のモンスターを取得
	/// </summary>
	/// <param name="idx">Index.</param>
	public PrizeMonsterStatus GetPrizeMonsterStatus( int idx )
	{
		// There is no bounds check; a bad index, or a call before any draw, throws.
		return ObtainingPrizeList[ idx ];
	}



	/// <summary>
	/// 演出から入った時に演出から開始
	/// </summary>
	public void SetGatyaResultOpenIndex( int index )
	{
		GatyaResultOpenIndex = index;
	}

	/// <summary>
	/// ページを指定する.
	/// </summary>
	public void SetPageIndex( int index )
	{
		recommendPageIndex = index;
	}

	/// <summary>
	/// ページを送る.
	/// </summary>
	public void AddPageIndex( int add )
	{
		// Wraps once in either direction. With RecommendPageMax 3, index 2 plus 1 gives 0, and
		// index 0 minus 1 gives 2.
		recommendPageIndex += add;
		if ( recommendPageIndex >= RecommendPageMax )
		{
			recommendPageIndex = 0;
		}
		else if ( recommendPageIndex < 0 )
		{
			recommendPageIndex = RecommendPageMax - 1;
		}
	}
	/// <summary>
	/// Wraps in the same way over BannerPageMax.
	/// </summary>
	public void AddBannerIndex( int add )
	{
		bannerPageIndex += add;
		if ( bannerPageIndex >= BannerPageMax )
		{
			bannerPageIndex = 0;
		}
		else if ( bannerPageIndex < 0 )
		{
			bannerPageIndex = BannerPageMax - 1;
		}
	}

	/// <summary>
	/// ガチャの排出するモンスター情報を格納する.
	/// </summary>
	private void AddGachaDetaiInformations( CGachaPrizeUnitListCommon prize )
	{
		// Prizes are keyed by the album entry's graphic ID, so different prizes that share a
		// graphic are merged into one entry.
		GachaDetailInfo detail_info = new GachaDetailInfo();

		df_AlbumMonsterStatus album_monster = AbstractManager<MonsterDefineManager>.GetInstance().GetAlbumInfo( prize.AlbumNo );
		int graphicId = album_monster.GraphicID;
		// The first prize with a given graphic ID is kept, and later ones only add their
		// percentage to it.
		if ( !mGachaDetailInformations.ContainsKey( graphicId ) )
		{
			detail_info.AlbumID		= album_monster.AlbumNo;
			detail_info.OpenConditionWorldNumber	= prize.MainQuestWorldMastersId;
			// If the percentage text fails to parse, Probabillity stays 0.
			float.TryParse( prize.Percentage, out detail_info.Probabillity );
			detail_info.GraphicID = album_monster.GraphicID;
			detail_info.UnitName = album_monster.Name;
			detail_info.Rarity = album_monster.Rare;
			detail_info.Attribute = album_monster.Attribute;
			detail_info.IsOpen = false;

			// World 0 means always open. Otherwise the prize is open only when a progress entry
			// for that world has clear flag 1; with no matching entry it stays closed.
			if ( detail_info.OpenConditionWorldNumber == 0 )
			{
				detail_info.IsOpen = true;
			}
			else if ( mWorldProgresses.Length != 0 )
			{
				for ( int i = 0; i < mWorldProgresses.Length; i++ )
				{
					if ( mWorldProgresses[ i ].QuestWorldMastersId == detail_info.OpenConditionWorldNumber )
					{
						detail_info.IsOpen = mWorldProgresses[ i ].WorldClearFlag == 1;
						break;
					}
				}
			}

			mGachaDetailInformations.Add( graphicId, detail_info );
			// MaxRarity only counts prizes that are open.
			if ( detail_info.IsOpen )
			{
				if ( MaxRarity < detail_info.Rarity )
				{
					MaxRarity = detail_info.Rarity;
				}
			}
		}
		else
		{
			mGachaDetailInformations[ graphicId ].AddPercent( prize.Percentage );
		}
	}



	/// <summary>
	/// ようきに持っているお金の情報を文字列で取得できるように.
	/// </summary>
	public string GetPossessionStonesText()
	{
		// The format receives the free stone count first, then the paid count.
		return string.Format(
			PossessionStonesText,
			AbstractManager<PlayerInfoManager>.GetInstance().MyStone_Free,
			AbstractManager<PlayerInfoManager>.GetInstance().MyStone_Toll
		);
	}


	/// <summary>
	/// ガチャ掲示板データを取得.
	/// </summary>
	public GachaRecommendUnit GetNowRecommendUnitData()
	{
		// Returns null when the current page has no entry, and throws if the detail has not been
		// loaded.
		if ( mGachaRecommendDict.ContainsKey( recommendPageIndex) )
		{
			return mGachaRecommendDict[ recommendPageIndex ];
		}
		return null;
	}

	/// <summary>
	/// ガチャ掲示板データを取得.
	/// </summary>
	public GachaRecommendUnit RecommendUnitData(int index)
	{
		// An unknown index falls back to the current page's entry.
		if (mGachaRecommendDict.ContainsKey(index))
		{
			return mGachaRecommendDict[index];
		}
		return GetNowRecommendUnitData();
	}



	/// <summary>
	/// ようきにいるモンスターをリストにして返す
	/// </summary>
	public GachaDetailInfo[] GetGachaDetailInformations()
	{
		// Copies the values and sorts them ascending by rarity, then attribute, then album number.
		List< GachaDetailInfo > sort_list = new List< GachaDetailInfo >();
		foreach ( GachaDetailInfo info in mGachaDetailInformations.Values )
		{
			sort_list.Add( info );
		}
		// ここでソートしといて.
		sort_list.Sort( new GachaDetailListComparer() );

		return sort_list.ToArray();
	}

	/// <summary>
	/// 常時配布ガチャを引けるかどうか
	/// </summary>
	/// <returns><c>true</c>, if draw compensation was caned, <c>false</c> otherwise.</returns>
	public bool CanDrawCompensation()
	{
		// Compares calendar dates only: a last action on one day at 23:59 and a server time of
		// 00:01 the next day gives true. With no record, the result is true.
		if (LastActionDatetime.HasValue)
		{
			return LastActionDatetime.Value.Date < AbstractManager<TimeManager>.GetInstance().GetServerTimeToDateTime.Date;
		}
		else
		{
			return true;
		}
	}

	/// <summary>
	/// ガチャバナーの名前
	/// </summary>
	public string GetBannerName(int idx)
	{
		// An empty dictionary gives an empty string; an unknown idx falls back to the current
		// banner page.
		if (BannerNameDict.Count > 0)
		{
			if (BannerNameDict.ContainsKey(idx))
			{
				return BannerNameDict[idx];
			}
			else
			{
				return BannerNameDict[bannerPageIndex];
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// バナー画像名
	/// </summary>
	/// <param name="type">Type.</param>
	public string GetBannerNameByMasters(GatyaType type)
	{
		// Returns the first machine of that type, even when its file name is empty.
		for (int i = 0; i < GatyaListData.GachaMachineArray.Length; i++)
		{
			if (GatyaListData.GachaMachineArray[i].GachaType == (int)type)
			{
				return GatyaListData.GachaMachineArray[i].BannerReferenceFileName;
			}
		}
		return string.Empty;
	}

	#region StepupGachaActions
	/// <summary>
	///  ステップアップガチャでサーバー通信が戻ってきたときにステップアップガチャかどうか判断
	/// </summary>
	public void StepupGachaSettings (GachaMasters _gacha_master)
	{
		//InitializeGatyaInformation で使用.

			int offset = 0; // マスターの各ステップ毎引いた回数
			// offset is the step to draw next: the user's last step plus 1, or 1 when there is no
			// record for this machine. For example, LastStepNumber 2 gives 3. If several records
			// match, the last one is used.
			CUserGachaStepManagers gacha_step_user_info = null; // ユーザが始めて引くかどうか判定に使う
			// 各マスターに一回引いたことがあるかどうか
			// 引いたことがある場合は最後に引いた番号を取得
			if (UserStepManagers != null && UserStepManagers.Length > 0) {
				for (int i = 0; i < UserStepManagers.Length; i++) {
					if (_gacha_master.Id == UserStepManagers [i].GachaMastersId) {
						gacha_step_user_info = UserStepManagers [i];
					}
				}
				offset = gacha_step_user_info != null ? gacha_step_user_info.LastStepNumber + 1 : 1;
			} else {
				offset = 1;
			}

		// このマスター用のステップ情報を格納する.(グループ化に使われているIDが同じものを抽出)
		mMaxStepNumber = 0;
		// Collects this machine's group entries while tracking the highest step number among them.
		mStepupGroupList = new List<StepUpGachaMasters> ();
		for (int i = 0; i < StepupMasters.Length; i++) {
			if (_gacha_master.StepUpGachaMastersGroupId == StepupMasters [i].GroupId) {
				mStepupGroupList.Add (StepupMasters [i]);
				// ガチャのステップ最大を判定
				mMaxStepNumber = mMaxStepNumber > StepupMasters [i].StepNumber ? mMaxStepNumber : StepupMasters [i].StepNumber;
			}
		}
		// ガチャグループが存在しない
		if (mStepupGroupList.Count == 0) {
			// With no group entries, the step and step master stay as reset by
			// InitializeGatyaInformation (0 and null).
			return;
		}
		// 現在の引けるステップ数
		NowGachaStep = offset > mMaxStepNumber ? mMaxStepNumber : offset;
		// 現在の引けるステップの情報
		for (int i = 0; i < mStepupGroupList.Count; i++) {
			// NowGachaStep has just been set to offset capped at the maximum. With a maximum of 5
			// and last step 5, offset 6 becomes 5, so the final step repeats. The entry with that
			// step becomes current, the last one if several share it.
			if (mStepupGroupList [i].StepNumber == NowGachaStep) {
				NowStepupGachaMaster = mStepupGroupList [i];
			}
		}
	}

	/// <summary>
	/// ステップアップガチャを引いた判定
	/// </summary>
	public void UpdateStepGacha(){
		// ステップの増減
		int offset = NowGachaStep + 1;
		// ステップがマックス以上ならマックスに留める
		if (offset >= mMaxStepNumber) {
			// The step is capped at the maximum. With a maximum of 3, step 2 or step 3 both become
			// 3.
			offset = mMaxStepNumber;
		}
		NowGachaStep = offset;
		// The master that was just drawn is kept before it is replaced.
		OldStepGachaMaster = NowStepupGachaMaster;
		// 演出していいガチャのマスター情報を入れる
		for (int i = 0; i < mStepupGroupList.Count; i++) {
			if (mStepupGroupList [i].StepNumber == offset) {
				// If no entry has the new step number, NowStepupGachaMaster keeps its previous
				// value.
				NowStepupGachaMaster = mStepupGroupList [i];
				break;
			}
		}
	}
	#endregion
}



/// <summary>
/// ガチャ結果のモンスター基本情報
/// </summary>
public class PrizeMonsterStatus
{
	public int				MonsterID		= 0;
	public int				Level			= 0;
	public int				Hp_Plus			= 0;
	public int				Atk_Plus		= 0;
	public int				Heal_Plus		= 0;
	public int				SkillLv			= 0;
	public df_MonsterStatus	Defines			= null;
	public int				BoxId			= 0;
	public bool				isNew			= false;
	public bool				Promotion		= false;
	public FishModelFactory.FishModelType	Fish = FishModelFactory.FishModelType.Bronze;

	/// <summary>
	/// Index is fixed here and used by SetPrizeMonsterStatus to find the slot to overwrite.
	/// </summary>
	public PrizeMonsterStatus( int idx )
	{
		Index = idx;
		Promotion = false;
		Fish = FishModelFactory.FishModelType.Bronze;
	}

	public int Index{
		get;
		private set;
	}
}



/// <summary>
/// ガチャ詳細情報
/// </summary>
public class GachaDetailInfo
{
	public int		AlbumID	= 0;
	public int		GraphicID = 0;
	public string	UnitName = string.Empty;
	public int 		Rarity = 0;
	public int 		Attribute = 0;
	public bool		IsOpen = false;
	public int		OpenConditionWorldNumber = 0;
	/// <summary>
	/// Holds the sum of the percentages of all prizes merged under this graphic.
	/// </summary>
	public float	Probabillity = 0.0f;

	/// <summary>
	/// Text that fails to parse is ignored; for example "1.5" followed by "0.5" gives 2.0.
	/// </summary>
	public void AddPercent( string percent )
	{
		float add_percent = 0.0f;
		if ( float.TryParse(percent, out add_percent) )
		{
			Probabillity += add_percent;
		}
	}
}



/// <summary>
/// ガチャ掲示板情報
/// </summary>
public class GachaRecommendUnit
{
	private const int Max_PSkillLength = 4;
	public int AlbumID = 0;
	public string FlavorText = string.Empty;
	public df_MonsterStatus DefineStatus = null;
	/// <summary>
	/// The array has a fixed length of 4, so slots beyond the album's unique monster count stay 0.
	/// </summary>
	public int[] PassiveSkillIDs = new int[Max_PSkillLength];

	/// <summary>
	/// Takes passive skills from at most the first four unique monster IDs of the album; an album
	/// with 6 IDs uses only the first 4. DefineStatus ends up as the last one processed.
	/// </summary>
	public GachaRecommendUnit(int albumId, string flavor)
	{
		AlbumID = albumId;
		FlavorText = flavor;
		df_AlbumMonsterStatus album_status = AbstractManager<MonsterDefineManager>.GetInstance().GetAlbumInfo(albumId);
		int count = album_status.UniqueMonsterIDs.Count < Max_PSkillLength ? album_status.UniqueMonsterIDs.Count : Max_PSkillLength;
		for (int i = 0; i < count; i++)
		{
			df_MonsterStatus status = AbstractManager<MonsterDefineManager>.GetInstance().GetMonsterStatus( album_status.UniqueMonsterIDs[i] );
			PassiveSkillIDs[i] = status.PassiveSkillID;
			DefineStatus = status;
		}
	}
}



/// <summary>
/// ガチャ詳細情報リストの並び替え用
/// </summary>
public class GachaDetailListComparer : IComparer<GachaDetailInfo>
{
	public GachaDetailListComparer() {}

	/// <summary>
	/// Sorts ascending by rarity, then attribute, then album number; for example rarity 3 sorts
	/// before rarity 5, and equal rarities fall through to attribute.
	/// </summary>
	public int Compare( GachaDetailInfo x, GachaDetailInfo y )
	{
		/*サーバー側で確率順に並んだものが送られてくるので相性順並びにする.＞＞＞レアリティ単位*/
		return CompareToRarity( x, y );
	}

	/// <summary>
	/// 相性順
	/// </summary>
	private int CompareToAttribute( GachaDetailInfo x, GachaDetailInfo y )
	{
		if ( x.Attribute > y.Attribute )
		{
			return 1;
		}
		else if ( x.Attribute < y.Attribute )
		{
			return -1;
		}
		return CompareToAlbumID( x, y );
	}

	/// <summary>
	/// レアリティ順
	/// </summary>
	private int CompareToRarity( GachaDetailInfo x, GachaDetailInfo y )
	{
		if ( x.Rarity > y.Rarity )
		{
			return 1;
		}
		else if ( x.Rarity < y.Rarity )
		{
			return -1;
		}
		return CompareToAttribute( x, y );
	}

	/// <summary>
	/// アルバム番号順
	/// </summary>
	private int CompareToAlbumID( GachaDetailInfo x, GachaDetailInfo y )
	{
		if ( x.AlbumID < y.AlbumID )
		{
			return -1;
		}
		if ( x.AlbumID > y.AlbumID )
		{
			return 1;
		}
		// Equal album numbers count as equal, so the sort order of fully tied items is not fixed.
		return 0;
	}
}
