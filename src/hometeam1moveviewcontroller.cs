/*
 * Fills a team screen with the selected monster's stats, the team totals and the equipped rod's
 * details, then builds its graphics through coroutines. ViewUpdate runs the base update without
 * the finish handler and starts ViewUpdateCoroutine on the shared MonoBehaviour. That coroutine
 * writes every text, creates thumbnail dummies once, moves the selection arrow, and, when a
 * graphic refresh is requested, loads the thumbnails, stand card and rod thumbnail one at a time
 * before it calls Finish. Each asynchronous step waits on a local flag that a callback clears.
 * AddModel pairs every view model with a HomeTeamViewController added to the same object, and
 * Destroy tears those controllers down before the base.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HomeTeam1MoveViewController : HomeViewControllerBase {

	/// <summary>
	/// These handles let SetCreateObject and SetCreateObject_Stand stop a run that is still going
	/// before they start a new one. Each completion callback sets its handle back to null.
	/// </summary>
	Coroutine CreateCoroutineData;
	Coroutine CreateCoroutineData2;

	List<HomeTeam1MoveViewModel> ViewModels;
	/// <summary>
	/// Thumbnail dummies are created only on the first ViewUpdateCoroutine. Later updates reuse
	/// them and only refill their data.
	/// </summary>
	bool InitGameObject=false;

	/// <summary>
	/// Index-aligned with ViewModels because AddModel adds to both lists in the same call. The
	/// coroutine indexes this list with ViewModels' count.
	/// </summary>
	List<HomeTeamViewController> ViewContorllers;

	public HomeTeam1MoveViewController(PlayerInfoManager.UIStatusParameter type, MonoBehaviour CoroutineObj)
		:base(type,CoroutineObj){
		ViewModels=new List<HomeTeam1MoveViewModel>();
		ViewContorllers=new List<HomeTeamViewController>();
	}

	/// <summary>
	/// モデルの追加
	/// </summary>
	/// <param name="m">M.</param>
	public override void AddModel(HomeInnerUIStatusValueModel m){
		base.AddModel(m);
		ViewModels.Add(m.ValueObject.GetComponent<HomeTeam1MoveViewModel>());
		// Each AddModel call adds a new HomeTeamViewController component to the value object.
		ViewContorllers.Add(m.ValueObject.AddComponent<HomeTeamViewController>());
	}

	/// <summary>
	/// 削除
	/// </summary>
	public override void Destroy(){
		// Child controllers are destroyed and the list is cleared before the base teardown, so a
		// second Destroy finds nothing left to destroy.
		for(int i=0;i<ViewContorllers.Count;i++){
			ViewContorllers[i].Destroy();
		}
		ViewContorllers.Clear();
		base.Destroy();
	}
	
	/// <summary>
	/// 表示の更新
	/// </summary>
	/// <param name="GraphicReflesh">If set to <c>true</c> graphic reflesh.</param>
	/// <param name="Finish">終了時処理</param>
	public override void ViewUpdate(bool GraphicReflesh,Handler Finish){

		// The base receives null so Finish is not fired early. The coroutine calls Finish itself
		// once all loading has finished.
		base.ViewUpdate(GraphicReflesh,null);
		CoroutineObject.StartCoroutine(ViewUpdateCoroutine(GraphicReflesh,Finish));

	}

	/// <summary>
	/// 表示更新の実体
	/// </summary>
	/// <returns>The update coroutine.</returns>
	/// <param name="GraphicReflesh">If set to <c>true</c> graphic reflesh.</param>
	/// <param name="Finish">Finish.</param>
	IEnumerator ViewUpdateCoroutine(bool GraphicReflesh,Handler Finish){

		ObjectDelete();

		int SelectNum=AbstractManager<PlayerInfoManager>.GetInstance().GetNowSelectTeamNumber;
		// -1 means "use the currently selected team". Any other value overrides it; for example,
		// ViewUnitNumber 2 always shows team 2.
		if(ViewUnitNumber!=-1){
			SelectNum=ViewUnitNumber;
		}
		UnitMonsterStatusInfo[] um_info=AbstractManager<PlayerInfoManager>.GetInstance().GetNowSelectUnit(SelectNum);
		BoxMonsterStatusInfo Info=GetNowSelectMonsterInfo(SelectNum);
		UnitInfo u_info=AbstractManager<PlayerInfoManager>.GetInstance().GetUnitInfo(SelectNum);

		// The code treats a null status as "no rod": Nowppsp stays null, the rod texts are
		// blanked, and the rod thumbnail is skipped.
		RodBoxStatus r_status=AbstractManager<RodBoxManager>.GetInstance().GetPossessionRodStatus(u_info.RodID);

		PlayerPassiveSkillParam Nowppsp=null;
		if(r_status!=null){
			Nowppsp=AbstractManager<PlayerPassiveSkillManager>.GetInstance().FindLeaderSkillData(r_status.RodStatus.BaseStatus.LeaderSkillID);
		}

		for(int i=0;i<ViewModels.Count;i++){

			//レベル最大か
			ViewModels[i].LevelMaxObject.SetActive(false);

			//モンスター名を取得
			for(int j=0;j<ViewModels[i].UnitName.Length;j++){
				// When there is no monster, each stat field falls back to an empty string, "0" or
				// "+0".
				if(Info.MonsterStatus!=null){
					ViewModels[i].UnitName[j].text=Info.MonsterStatus.baseStatus.MonsterName;
				}else{
					ViewModels[i].UnitName[j].text=string.Empty;
				}
			}

			//モンスター図鑑番号を取得
			for(int j=0;j<ViewModels[i].UnitNo.Length;j++){
				if(Info.MonsterStatus!=null){
					// The picture book ID is padded to four digits, so 12 becomes "No.0012".
					ViewModels[i].UnitNo[j].text=string.Format("No.{0:0000}",Info.MonsterStatus.baseStatus.PictureBookID);
				}else{
					ViewModels[i].UnitNo[j].text="No.0000";
				}
			}

			//モンスターEXPの取得
			for(int j=0;j<ViewModels[i].EXP.Length;j++){
				if(Info.MonsterStatus!=null){
					ViewModels[i].EXP[j].text=Info.MonsterStatus.Exp.ToString();
				}else{
					ViewModels[i].EXP[j].text=string.Empty;
				}
			}

			//モンスター配置コストの取得
			for(int j=0;j<ViewModels[i].Cost.Length;j++){
				if(Info.MonsterStatus!=null){
					ViewModels[i].Cost[j].text=Info.MonsterStatus.baseStatus.Cost.ToString();
				}else{
					ViewModels[i].Cost[j].text=string.Empty;
				}
			}

			//モンスターレベルの取得
			for(int j=0;j<ViewModels[i].Level.Length;j++){
				if(Info.MonsterStatus!=null){
					// Shown as current level over maximum, for example "35/50".
					ViewModels[i].Level[j].text=Info.MonsterStatus.Level.ToString()+"/"+Info.MonsterStatus.baseStatus.MaxLevel.ToString();
				}else{
					ViewModels[i].Level[j].text=string.Empty;
				}
			}

			//表示側にレベル最大か計算させる
			if(Info.MonsterStatus!=null&&Info.MonsterStatus.Level>=Info.MonsterStatus.baseStatus.MaxLevel){
				ViewModels[i].LevelMaxObject.SetActive(true);
			}

			//モンスターHPの取得
			for(int j=0;j<ViewModels[i].HP.Length;j++){
				if(Info.MonsterStatus!=null){
					// Each stat fills three labels: the value from NowHP(), the "+" value from
					// NowHPPlus(), and the "+" value from the HPPlus field. ATK and REC follow the
					// same pattern.
					ViewModels[i].HP[j].text=Info.MonsterStatus.NowHP().ToString();
				}else{
					ViewModels[i].HP[j].text="0";
				}
			}

			//現在HP+
			for(int j=0;j<ViewModels[i].HPPlus.Length;j++){
				if(Info.MonsterStatus!=null){
					ViewModels[i].HPPlus[j].text="+"+Info.MonsterStatus.NowHPPlus().ToString();
				}else{
					ViewModels[i].HPPlus[j].text="+0";
				}
			}

			//HP+
			for(int j=0;j<ViewModels[i].HPPlusValue.Length;j++){
				if(Info.MonsterStatus!=null){
					ViewModels[i].HPPlusValue[j].text="+"+Info.MonsterStatus.HPPlus.ToString();
				}else{
					ViewModels[i].HPPlusValue[j].text="+0";
				}
			}

			//モンスターATKの表示
			for(int j=0;j<ViewModels[i].ATK.Length;j++){
				if(Info.MonsterStatus!=null){
					ViewModels[i].ATK[j].text=Info.MonsterStatus.NowATK().ToString();
				}else{
					ViewModels[i].ATK[j].text="0";
				}
			}

			//現在ATK+
			for(int j=0;j<ViewModels[i].ATKPlus.Length;j++){
				if(Info.MonsterStatus!=null){
					ViewModels[i].ATKPlus[j].text="+"+Info.MonsterStatus.NowATKPlus().ToString();
				}else{
					ViewModels[i].ATKPlus[j].text="+0";
				}
			}

			//ATK+
			for(int j=0;j<ViewModels[i].ATKPlusValue.Length;j++){
				if(Info.MonsterStatus!=null){
					ViewModels[i].ATKPlusValue[j].text="+"+Info.MonsterStatus.ATKPlus.ToString();
				}else{
					ViewModels[i].ATKPlusValue[j].text="+0";
				}
			}

			//モンスターRECの表示
			for(int j=0;j<ViewModels[i].REC.Length;j++){
				if(Info.MonsterStatus!=null){
					ViewModels[i].REC[j].text=Info.MonsterStatus.NowREC().ToString();
				}else{
					ViewModels[i].REC[j].text="0";
				}
			}

			//現在REC+
			for(int j=0;j<ViewModels[i].RECPlus.Length;j++){
				if(Info.MonsterStatus!=null){
					ViewModels[i].RECPlus[j].text="+"+Info.MonsterStatus.NowRECPlus().ToString();
				}else{
					ViewModels[i].RECPlus[j].text="+0";
				}
			}

			//REC+
			for(int j=0;j<ViewModels[i].RECPlusValue.Length;j++){
				if(Info.MonsterStatus!=null){
					ViewModels[i].RECPlusValue[j].text="+"+Info.MonsterStatus.RECPlus.ToString();
				}else{
					ViewModels[i].RECPlusValue[j].text="+0";
				}
			}

			//チームの廻り攻撃力を計算(マルチのみ,実質廻りのみ)
			for(int j=0;j<ViewModels[i].AllATK.Length;j++){
				// The team totals come from u_info and are written whether or not a monster is
				// selected.
				ViewModels[i].AllATK[j].text=u_info.GetAllATK().ToString();
			}

			//チームの廻りHPを計算(マルチのみ,実質廻りのみ)
			for(int j=0;j<ViewModels[i].AllHP.Length;j++){
				ViewModels[i].AllHP[j].text=u_info.GetAllHP().ToString();
			}

			//チームの廻りコストを計算(マルチのみ,実質廻りのみ)
			int maxCost=AbstractManager<PlayerInfoManager>.GetInstance().MyMaxCost;
			for(int j=0;j<ViewModels[i].AllCost.Length;j++){
				// Shown as the team cost over the player's maximum, for example "45/60".
				ViewModels[i].AllCost[j].text=u_info.GetAllCost().ToString()+"/"+maxCost.ToString();
			}

			// The two conditions are exact opposites, so exactly one of the rank base and the rank
			// object is shown. The base appears when there is no rod or the rod's SeriesStage is
			// 0.
			ViewModels[i].RankBaseObject.SetActive(r_status==null||r_status.RodStatus.BaseStatus.SeriesStage==0);
			ViewModels[i].RankObject.SetActive(r_status!=null&&!(r_status.RodStatus.BaseStatus.SeriesStage==0));

			//ロッドランクを取得
			for(int j=0;j<ViewModels[i].RodRank.Length;j++){
				if(r_status!=null){
					ViewModels[i].RodRank[j].text=r_status.RodStatus.BaseStatus.GetSeriesText();
				}else{
					ViewModels[i].RodRank[j].text=string.Empty;
				}
			}

			//ロッドパワーを取得
			for(int j=0;j<ViewModels[i].RodSkillFraver.Length;j++){
				if(r_status!=null){
					ViewModels[i].RodPower[j].text=r_status.RodStatus.BaseStatus.mgp.ToString();
				}else{
					ViewModels[i].RodPower[j].text=string.Empty;
				}
			}

			//スキル名取得
			for(int j=0;j<ViewModels[i].RodSkillName.Length;j++){
				if(r_status!=null){
					ViewModels[i].RodSkillName[j].text=Nowppsp.name;
				}else{
					ViewModels[i].RodSkillName[j].text=string.Empty;
				}
			}

			//スキル説明テキスト取得
			for(int j=0;j<ViewModels[i].RodSkillFraver.Length;j++){
				if(r_status!=null){
					ViewModels[i].RodSkillFraver[j].text=Nowppsp.desc;
				}else{
					ViewModels[i].RodSkillFraver[j].text=string.Empty;
				}
			}

			//ロッドの属性表示
			if(r_status!=null){
				SetElement(ViewModels[i].RodElement,r_status.RodStatus.BaseStatus.RodAttribute);
			}else{
				// When there is no rod, -1 is passed to SetElement.
				SetElement(ViewModels[i].RodElement,-1);
			}

			//レアリティ表示
			int rare=0;
			if(Info.MonsterStatus!=null){
				rare=Info.MonsterStatus.baseStatus.Rare;
			}
			SetRare(ViewModels[i].RareValueModel,rare);
		}

		//表示コンポーネントの生成
		if(!InitGameObject){
			for(int i=0;i<ViewModels.Count;i++){
				bool loop=true;
				ViewContorllers[i].CreateThubnailDummy(ViewModels[i].MonsterAnchors,um_info,()=>{
					loop=false;
				});
				while(loop){
					// Yields for one frame, then checks the flag again.
					yield return 0;
				}
			}
			InitGameObject=true;
		}

		//矢印移動
		for(int i=0;i<ViewModels.Count;i++){
			// Selection numbers of 5 or more are lowered by one, so 5 becomes 4 and 7 becomes 6,
			// while 0 to 4 pass through unchanged.
			int Num=SelectMonsterNumber;
			if(SelectMonsterNumber>=5){
				Num--;
			}
			ViewContorllers[i].SetSelectThumbnailNum(Num);
		}

		//表示にユニット情報をセット
		if(GraphicReflesh){

			for(int i=0;i<ViewModels.Count;i++){
				bool loop=true;
				ViewContorllers[i].SetThumbnailData(um_info,()=>{
					loop=false;
				});
				while(loop){
					yield return 0;
				}

				//絵を生成
				loop=true;
				SetCreateObject_Stand(ViewModels[i].MonsterStandAnchor,Info,GraphicReflesh,()=>{
					loop=false;
				});

				while(loop){
					yield return 0;
				}

				// The rod thumbnail is loaded only when a rod status exists.
				if(r_status!=null){
					loop=true;
					SetCreateObject_RodThumbNail(r_status.RodStatus.BaseStatus,ViewModels[i].RodAnchor,false,GraphicReflesh,()=>{
						loop=false;
					});

					while(loop){
						yield return 0;
					}
				}
			}
		}

		//マルチチュートリアルの場合のみ
		if(AbstractManager<PlayerInfoManager>.GetInstance().TutorialType>=2 &&
			AbstractManager<PlayerInfoManager>.GetInstance().TutorialType<9){
			AbstractManager<HomeSwipeManager>.GetInstance().SetUpdateFlg(false);
		}
		// Reached after every wait, whether or not GraphicReflesh was set.
		Finish.Invoke();
	}

	/// <summary>
	/// 絵を作る(たくさん)
	/// </summary>
	/// <param name="Anchors">Anchors.</param>
	/// <param name="u_info">U info.</param>
	/// <param name="GraphicReflesh">If set to <c>true</c> graphic reflesh.</param>
	/// <param name="Finish">Finish.</param>
	public void SetCreateObject(GameObject[] Anchors,UnitMonsterStatusInfo[] u_info,bool GraphicReflesh,Handler Finish){
		// A new call stops the previous run first, so only the latest batch of graphics goes on
		// loading.
		if(CreateCoroutineData !=null){CoroutineObject.StopCoroutine(CreateCoroutineData);}
		CreateCoroutineData=CoroutineObject.StartCoroutine(CreateObjectCoroutine(Anchors,u_info,GraphicReflesh,()=>{
			CreateCoroutineData=null;
			Finish.Invoke();
		}));
	}

	/// <summary>
	/// 絵を作る(たくさんの実態)
	/// </summary>
	/// <returns>The object coroutine.</returns>
	/// <param name="Anchors">Anchors.</param>
	/// <param name="u_info">U info.</param>
	/// <param name="GraphicReflesh">If set to <c>true</c> graphic reflesh.</param>
	/// <param name="Finish">Finish.</param>
	IEnumerator CreateObjectCoroutine(GameObject[] Anchors,UnitMonsterStatusInfo[] u_info,bool GraphicReflesh,Handler Finish){
		bool loop=true;
		for(int i=0;i<Anchors.Length;i++){
			loop=true;

			//モンスター情報を切り替え
			BoxMonsterStatusInfo status;
			// Anchors 0 to 4 take the Main entry of the same index, and anchors 5 and above take
			// the Sub entry of index minus 5. For example, i=7 uses u_info[2].Sub.
			if(i<5){
				status=u_info[i].Main;
			}else{
				status=u_info[i-5].Sub;
			}

			//コルーチンで表示させる
			CoroutineObject.StartCoroutine(CreateObject(status,Anchors[i],GraphicReflesh,false,()=>{
				loop=false;
			}));

			//ローディングが終了するまで待つ
			while(loop){
				yield return 0;
			}
		}
		Finish.Invoke();
	}

	/// <summary>
	/// 絵を作る(ずっと待機)
	/// </summary>
	/// <param name="Anchor">Anchor.</param>
	/// <param name="b_info">B info.</param>
	/// <param name="GraphicReflesh">If set to <c>true</c> graphic reflesh.</param>
	/// <param name="Finish">Finish.</param>
	public void SetCreateObject_Stand(GameObject Anchor,BoxMonsterStatusInfo b_info,bool GraphicReflesh,Handler Finish){
		// The stand graphic uses its own handle, so a stand run and a thumbnail batch never cancel
		// each other.
		if(CreateCoroutineData2 !=null){CoroutineObject.StopCoroutine(CreateCoroutineData2);}
		CreateCoroutineData2=CoroutineObject.StartCoroutine(CreateObject(b_info,Anchor,GraphicReflesh,true,()=>{
			CreateCoroutineData2=null;
			Finish.Invoke();
		}));
	}

	/// <summary>
	/// オブジェクトの生成の待つコルーチン実態
	/// </summary>
	/// <returns>The object.</returns>
	/// <param name="status">Status.</param>
	/// <param name="Anchor">Anchor.</param>
	/// <param name="GraphicReflesh">If set to <c>true</c> graphic reflesh.</param>
	/// <param name="Finish">Finish.</param>
	IEnumerator CreateObject(BoxMonsterStatusInfo status,GameObject Anchor,bool GraphicReflesh,bool Stand,Handler Finish){

		//表示オブジェクト
		GameObject obj1=null,obj2=null;

		//ロード処理中かどうか
		bool loop1=true;
		// loop2 starts false because only the thumbnail path loads a frame. The stand path
		// therefore waits on loop1 alone.
		bool loop2=false;

		//絵の更新が必要な時更新する
		if(status.MonsterStatus!=null && GraphicReflesh){

			//表示するモンスターの画像IDと属性を取得
			int ID=status.MonsterStatus.baseStatus.GraphicID;
			int Attribute=status.MonsterStatus.baseStatus.Attribute;
			if(!Stand){

				//サムネを探して表示
				AbstractManager<MonsterFactory>.GetInstance().CreateThumbnail(ID,null,(GameObject a)=>{
						obj1=a;
						loop1=false;
				});

				//ローディングが終了するまで待つ
				while(loop1){
					yield return 0;
				}

				loop2=true;
				// The frame is requested only after the thumbnail has arrived. Both the success
				// and the failure callback clear loop2, and on failure obj2 stays null.
				AbstractManager<MonsterFactory>.GetInstance().CreatePlayerFrame(true,(GameObject b)=>{
					obj2=b;
					loop2=false;
				},()=>{
					loop2=false;
				});
			}else{
				// A failed card load clears loop1 and leaves obj1 null, so nothing is attached.
				AbstractManager<MonsterFactory>.GetInstance().CreateCard(ID,(GameObject a)=>{
					obj1=a;
					loop1=false;
				},()=>{
					loop1=false;
				});
			}

			//ローディングが終了するまで待つ
			while(loop1||loop2){
				yield return 0;
			}

			//表示を子オブジェクトに適応させる
			if(Anchor!=null){
				if(obj1!=null){

					//親
					GameObject addObj=new GameObject();
					addObj.transform.parent=Anchor.transform;
					addObj.transform.localPosition=Vector3.zero;
					addObj.transform.localScale=Vector3.one;
					addObj.layer=Anchor.layer;

					//モンスター画像
					GameObject addobj1=GameObject.Instantiate(obj1) as GameObject;
					addobj1.transform.parent=addObj.transform;
					addobj1.transform.localPosition=Vector3.zero;
					addobj1.transform.localScale=Vector3.one;
					addobj1.layer=Anchor.layer;

					if(obj2!=null){
						//モンスター枠
						GameObject addobj2=GameObject.Instantiate(obj2) as GameObject;
						addobj2.transform.parent=addObj.transform;
						addobj2.transform.localPosition=new Vector3(0,0,0);
						addobj2.transform.localScale=Vector3.one;
						addobj2.ChangeLayer(Anchor.layer);
						PlayerUnitAttackFrameModel elementModel=addobj2.GetComponent<PlayerUnitAttackFrameModel>();
						// The monster's Attribute is used as the index into both sprite name
						// arrays to choose the decoration and the frame.
						elementModel.UnitDecoSprite.GetComponent<tk2dSprite>().SetSprite(elementModel.UnitDecoSpriteNames[Attribute]);
						elementModel.UnitFrameSprite.GetComponent<tk2dSprite>().SetSprite(elementModel.UnitFrameSpriteNames[Attribute]);

						//モンスター画像の親を枠のモンスターアンカーに設定
						addobj1.transform.parent=elementModel.MonsterAnchor.transform;
						addobj1.transform.localPosition=Vector3.zero;
						addobj1.transform.localScale=Vector3.one;

						//モンスター枠ボタン無効化
						addobj2.GetComponent<tk2dButton>().enabled=false;
						addobj2.GetComponent<BoxCollider>().enabled=false;
					}
					ala.Add(addObj);

					//元のオブジェクトを削除
					GameObject.Destroy(obj1);
					if(obj2!=null){
						GameObject.Destroy(obj2);
					}
				}
			}else{
				// With no anchor, the loaded objects are destroyed and nothing is shown.
				if(obj1!=null){
					GameObject.Destroy(obj1);
				}
				if(obj2!=null){
					GameObject.Destroy(obj2);
				}
			}
		}
		Finish.Invoke();
	}
}
