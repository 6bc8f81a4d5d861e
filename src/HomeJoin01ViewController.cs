/*
 * Builds the synthesis confirmation screen from manager state: the player's money, the synthesis
 * cost, the base monster, its material monsters, its current stats and its stats after synthesis.
 * ViewUpdate runs the base update and then a coroutine that first fills every registered view
 * model's texts and toggles. The coroutine then creates thumbnails and passive skill icons one at
 * a time, yielding frames until each asynchronous creation reports back. Passive icon sub models
 * made during a graphic refresh are collected per view model index in PassiveIconSubList, which
 * only ObjectDelete empties.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


public class HomeJoin01ViewController : HomeViewControllerBase
{
	/// <summary>
	/// One entry per AddModel call, in call order, so index i here is also the key used in
	/// PassiveIconSubList.
	/// </summary>
	List<HomeJoin01ViewModel> ViewModels;
	/// <summary>
	/// Entries are only appended, during graphic refreshes, and removed only by ObjectDelete, so
	/// refreshing twice without a delete grows each list.
	/// </summary>
	Dictionary<int, List<HomePassiveIconSubModel>> PassiveIconSubList;	//スクロール用に作成したパッシブアイコンサブオブジェクトのList.Dictionaryのキーは合成対象のインデックス.
	public HomeJoin01ViewController( PlayerInfoManager.UIStatusParameter type, MonoBehaviour CoroutineObj ) : base( type, CoroutineObj )
	{
		ViewModels = new List<HomeJoin01ViewModel>();
		PassiveIconSubList = new Dictionary<int, List<HomePassiveIconSubModel>>();
	}
	
	public override void AddModel( HomeInnerUIStatusValueModel m )
	{
		base.AddModel( m );
		HomeJoin01ViewModel model = m.ValueObject.GetComponent<HomeJoin01ViewModel>();
		ViewModels.Add( model );
	}
	
	public override void ViewUpdate( bool GraphicReflesh, Handler Finish )
	{
		// The base update gets no callback, so Finish is signalled only when ViewUpdateCoroutine
		// reaches its end.
		base.ViewUpdate( GraphicReflesh, null );
		CoroutineObject.StartCoroutine( ViewUpdateCoroutine( GraphicReflesh, Finish ) );
	}
	
	public override void ObjectDelete()
	{
		// Cleared before the base deletion runs, so no sub model references outlive the objects
		// being deleted.
		PassiveIconSubList.Clear();
		base.ObjectDelete();
	}
	
	
	IEnumerator ViewUpdateCoroutine( bool GraphicReflesh, Handler Finish )
	{
		int mymoney = AbstractManager<PlayerInfoManager>.GetInstance().MyMoney;
		int usemoney = AbstractManager<MonsterJoinManager>.GetInstance().GetUseMoney();
		int mainID = AbstractManager<MonsterJoinManager>.GetInstance().JoinMonsterBoxID;
		BoxMonsterStatusInfo mainMonster = AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID( mainID );
		int[] materialIDs = AbstractManager<MonsterJoinManager>.GetInstance().GetJoinMaterial();
		List<BoxMonsterStatusInfo> materialMonsterList = new List<BoxMonsterStatusInfo>();
		// Material i ends up at IconAnchors[i] later, so each view model needs at least as many
		// icon anchors as there are materials.
		for( int i = 0 ; i < materialIDs.Length ; i++ )
		{
			BoxMonsterStatusInfo Info = AbstractManager<BoxManager>.GetInstance().GetBoxInfoForID( materialIDs[i] );
			materialMonsterList.Add( Info );
		}
		
		//モンスターのステータス取得
		int HP = 0;
		int HPPlus = 0;
		int HPPlusValue = 0;
		int ATK = 0;
		int ATKPlus = 0;
		int ATKPlusValue = 0;
		int REC = 0;
		int RECPlus = 0;
		int RECPlusValue = 0;
		// Current values are read straight from the base monster; the Ev_ values after it come
		// from the join manager through out parameters in the same HP, ATK, REC order.
		HP = mainMonster.MonsterStatus.NowHP();
		HPPlus = mainMonster.MonsterStatus.HPPlus;
		HPPlusValue = mainMonster.MonsterStatus.NowHPPlus();
		ATK = mainMonster.MonsterStatus.NowATK();
		ATKPlus = mainMonster.MonsterStatus.ATKPlus;
		ATKPlusValue = mainMonster.MonsterStatus.NowATKPlus();
		REC = mainMonster.MonsterStatus.NowREC();
		RECPlus = mainMonster.MonsterStatus.RECPlus;
		RECPlusValue = mainMonster.MonsterStatus.NowRECPlus();
		//合成後のモンスターのステータス取得
		int Ev_HP = 0;
		int Ev_HPPlus = 0;
		int Ev_HPPlusValue = 0;
		int Ev_ATK = 0;
		int Ev_ATKPlus = 0;
		int Ev_ATKPlusValue = 0;
		int Ev_REC = 0;
		int Ev_RECPlus = 0;
		int Ev_RECPlusValue = 0;
		AbstractManager<MonsterJoinManager>.GetInstance().GetJoinMonsterStatus(
			out Ev_HP, out Ev_HPPlus, out Ev_HPPlusValue,
			out Ev_ATK, out Ev_ATKPlus, out Ev_ATKPlusValue,
			out Ev_REC, out Ev_RECPlus, out Ev_RECPlusValue);
		
		//パッシブスキルのID取得
		List<int> SkillIDList = new List<int>();
		// Builds the slot list: slot 0 holds the base passive only if it is non-zero, then exactly
		// MaxAddCount slots follow, padded with 0 and dropping join skills past that count.
		// Example: base 12, MaxAddCount 3, join skills 5 and 7 gives 12, 5, 7, 0.
		if( mainMonster.MonsterStatus.baseStatus.PassiveSkillID != 0 ) {
			SkillIDList.Add( mainMonster.MonsterStatus.baseStatus.PassiveSkillID );
		}
		JoinPassiveSkillInfo[] JoinSkillID =  AbstractManager<MonsterJoinManager>.GetInstance().GetAddPassiveSkillID();
		int MaxAddCount = mainMonster.MonsterStatus.GetNowAddPossiblePassiveCount();
		for( int i = 0 ; i < MaxAddCount ; i++ )
		{
			if( i < JoinSkillID.Length ) {
				SkillIDList.Add( JoinSkillID[i].SkillID );
			}else{
				SkillIDList.Add( 0 );
			}
		}
		
		// Starts as true and is then compared against the cost; with 500 needed and 400 owned it
		// becomes false.
		bool isEnoughMoney = true;
		if( mainMonster != null )
		{
			isEnoughMoney = ( usemoney <= mymoney );
		}
		
		//表示の更新
		for( int i = 0 ; i < ViewModels.Count ; i++ )
		{
			//OffObjectの表示を初期化
			ViewModels[i].JoinOffObject.SetActive( true );
			
			//各ステータスの更新
			for( int t = 0 ; t < ViewModels[i].HPText.Length ; t++ )
			{
				ViewModels[i].HPText[t].text = HP.ToString();
			}
			for( int t = 0 ; t < ViewModels[i].HPPlusText.Length ; t++ )
			{
				ViewModels[i].HPPlusText[t].text = "+"+HPPlus.ToString();
			}
			for( int t = 0 ; t < ViewModels[i].HPPlusValueText.Length ; t++ )
			{
				ViewModels[i].HPPlusValueText[t].text = "+"+HPPlusValue.ToString();
			}
			for( int t = 0 ; t < ViewModels[i].ATKText.Length ; t++ )
			{
				ViewModels[i].ATKText[t].text = ATK.ToString();
			}
			for( int t = 0 ; t < ViewModels[i].ATKPlusText.Length ; t++ )
			{
				ViewModels[i].ATKPlusText[t].text = "+"+ATKPlus.ToString();
			}
			for( int t = 0 ; t < ViewModels[i].ATKPlusValueText.Length ; t++ )
			{
				ViewModels[i].ATKPlusValueText[t].text = "+"+ATKPlusValue.ToString();
			}
			for( int t = 0 ; t < ViewModels[i].RECText.Length ; t++ )
			{
				ViewModels[i].RECText[t].text = REC.ToString();
			}
			for( int t = 0 ; t < ViewModels[i].RECPlusText.Length ; t++ )
			{
				ViewModels[i].RECPlusText[t].text = "+"+RECPlus.ToString();
			}
			for( int t = 0 ; t < ViewModels[i].RECPlusValueText.Length ; t++ )
			{
				ViewModels[i].RECPlusValueText[t].text = "+"+RECPlusValue.ToString();
			}
			for( int t = 0 ; t < ViewModels[i].Ev_HPText.Length ; t++ )
			{
				ViewModels[i].Ev_HPText[t].text = Ev_HP.ToString();
			}
			for( int t = 0 ; t < ViewModels[i].Ev_HPPlusText.Length ; t++ )
			{
				ViewModels[i].Ev_HPPlusText[t].text = "+"+Ev_HPPlus.ToString();
			}
			for( int t = 0 ; t < ViewModels[i].Ev_HPPlusValueText.Length ; t++ )
			{
				ViewModels[i].Ev_HPPlusValueText[t].text = "+"+Ev_HPPlusValue.ToString();
			}
			for( int t = 0 ; t < ViewModels[i].Ev_ATKText.Length ; t++ )
			{
				ViewModels[i].Ev_ATKText[t].text = Ev_ATK.ToString();
			}
			for( int t = 0 ; t < ViewModels[i].Ev_ATKPlusText.Length ; t++ )
			{
				ViewModels[i].Ev_ATKPlusText[t].text = "+"+Ev_ATKPlus.ToString();
			}
			for( int t = 0 ; t < ViewModels[i].Ev_ATKPlusValueText.Length ; t++ )
			{
				ViewModels[i].Ev_ATKPlusValueText[t].text = "+"+Ev_ATKPlusValue.ToString();
			}
			for( int t = 0 ; t < ViewModels[i].Ev_RECText.Length ; t++ )
			{
				ViewModels[i].Ev_RECText[t].text = Ev_REC.ToString();
			}
			for( int t = 0 ; t < ViewModels[i].Ev_RECPlusText.Length ; t++ )
			{
				ViewModels[i].Ev_RECPlusText[t].text = "+"+Ev_RECPlus.ToString();
			}
			for( int t = 0 ; t < ViewModels[i].Ev_RECPlusValueText.Length ; t++ )
			{
				ViewModels[i].Ev_RECPlusValueText[t].text = "+"+Ev_RECPlusValue.ToString();
			}
				
			// The list is empty only when the monster has no base passive and MaxAddCount is 0.
			if( SkillIDList.Count == 0 ) {
				ViewModels[i].NoPassiveMessage.SetActive( true );
			}else{
				ViewModels[i].NoPassiveMessage.SetActive( false );
			}
			//合成可能ならエフェクトを表示しOffObjectを非表示.さもなくばエフェクトを非表示
			if( mainMonster != null )
			{
				// When money is short only the effect is hidden; JoinOffObject stays visible from
				// the reset above.
				if( isEnoughMoney )
				{
					ViewModels[i].JoinEffectObject.SetActive( true );
					ViewModels[i].JoinOffObject.SetActive( false );
				}else{
					ViewModels[i].JoinEffectObject.SetActive( false );
				}
			}
			//所持ゴールド・必要ゴールドの表示
			for( int t = 0 ; t < ViewModels[i].MyMoneyText.Length ; t++ )
			{
				// Only the first money text gets the style prefix when money is short, with inline
				// styling turned on for it; the other texts, and the first one when money
				// suffices, get plain digits with inline styling switched back off.
				if( t == 0 && !isEnoughMoney ) {
					ViewModels[i].MyMoneyText[t].inlineStyling = true;
					ViewModels[i].MyMoneyText[t].text = "^m02"+mymoney.ToString();
				}else{
					if( ViewModels[i].MyMoneyText[t].inlineStyling == true ) {
						ViewModels[i].MyMoneyText[t].inlineStyling = false;
					}
					ViewModels[i].MyMoneyText[t].text = mymoney.ToString();
				}
			}
			for( int t = 0 ; t < ViewModels[i].NeedMoneyText.Length ; t++ )
			{
				ViewModels[i].NeedMoneyText[t].text = usemoney.ToString();
			}
		}
		
		//各モデルにメインモンスターのサムネイル用表示物の作成
		for( int i = 0 ; i < ViewModels.Count ; i++ )
		{
			// Each callback clears its flag, and the while loop yields one frame at a time until
			// both are clear, so every thumbnail finishes before the next one starts.
			bool loop;
			bool loop2;
			//モンスターのサムネイル用表示物の生成
			loop = true;
			SetCreateObject_MonsterThumbNail( mainMonster.MonsterStatus.baseStatus.GraphicID, mainMonster.MonsterStatus.baseStatus.Attribute,
				ViewModels[i].MonsterAnchor, GraphicReflesh, new Handler( delegate(){ loop = false; } ) );
			
			loop2 = true;
			SetCreateObject_ThumbNailSubIcon( ViewModels[i].MainIconAnchors, mainMonster.MonsterStatus, 
				GraphicReflesh, 
				new Handler( delegate(){ loop2 = false; } ) );
			while( loop || loop2 )
				yield return 0;
			
			//メインの材料モンスターのサムネイル用表示物の生成
			for( int m = 0 ; m < materialMonsterList.Count ; m++ )
			{
				loop = true;
				SetCreateObject_MonsterThumbNail( materialMonsterList[m].MonsterStatus.baseStatus.GraphicID, materialMonsterList[m].MonsterStatus.baseStatus.Attribute,
					ViewModels[i].IconAnchors[m], GraphicReflesh, new Handler( delegate(){ loop = false; } ) );
				
				loop2 = true;
				SetCreateObject_ThumbNailSubIcon( ViewModels[i].IconAnchors[m], materialMonsterList[m].MonsterStatus,
					GraphicReflesh,
					new Handler( delegate(){ loop2 = false; } ) );
				while( loop || loop2 )
					yield return 0;
			}
			
			//パッシブスキルアイコンの表示作成
			int[] BeforeID = mainMonster.MonsterStatus.AllPassiveSkillID();
			for( int t = 0 ; t < SkillIDList.Count ; t++ )
			{
				int ID = SkillIDList[t];
				int b_ID = -2;
				if( t < BeforeID.Length ) {
					b_ID = BeforeID[t];
				}
				
				loop = true;
				// A type icon is created for every slot, including 0 entries, so
				// PassiveIconAnchors must have at least SkillIDList.Count elements.
				SetCreateObject_TypeIcon( ID, ViewModels[i].PassiveIconAnchors[t], GraphicReflesh, new Handler( delegate{ loop = false; } ) );
				while( loop ) yield return 0;
				
				//フレッシュ時の追加処理
				if( GraphicReflesh )
				{
					//タッチイベント
					if( ID > 0 )
					{
						tk2dButton button = ViewModels[i].PassiveIconAnchors[t].GetComponent<tk2dButton>();
						button.viewCamera = AbstractManager<HomeInnerScreenManager>.GetInstance().ScreenCamera;
						HomeInnerTransitionModel TouchModel = new HomeInnerTransitionModel();
						TouchModel.Button = button;
						TouchModel.DownStateID = 0;
						TouchModel.DownType = HomeFactory.HomeScreenType.none;
						TouchModel.DownButtonSpecialCommandID = 81;
						TouchModel.DownButtonSpecialArguments = new int[]{ID};
						TouchModel.HoldStateID = 0;
						TouchModel.HoldType = HomeFactory.HomeScreenType.none;
						TouchModel.HoldButtonSpecialCommandID = -1;
						TouchModel.HoldButtonSpecialArguments = null;
						AbstractManager<HomeInnerScreenManager>.GetInstance().Event.InnerTransitionButtonEvent( TouchModel );
					}
					
					loop = true;
					//パッシブアイコンサブの作成
					GameObject obj = null;
					AbstractManager<HomeFactory>.GetInstance().CreatePartsObjectModel( HomePartsPfefabsModel.PartsName.PassiveIconSub, delegate( GameObject o ) { obj = o; loop = false; } );
					while( loop ) yield return 0;
					
					// If the factory returns null, the slot gets no sub icon and nothing is
					// recorded for it.
					if( obj != null )
					{
						obj.transform.parent = ViewModels[i].PassiveIconAnchors[t].transform;
						obj.ChangeLayer( ViewModels[i].PassiveIconAnchors[t].layer);
						obj.transform.localPosition = Vector3.zero;
						obj.transform.localScale = Vector3.one;
						ala.Add( obj );
						HomePassiveIconSubModel m = obj.GetComponent<HomePassiveIconSubModel>();
						// SkillIDList index t maps to JoinSkillID index t-s here, where s is 1
						// when slot 0 holds the base skill and 0 when the monster has no base passive.
						int s = ( mainMonster.MonsterStatus.baseStatus.PassiveSkillID != 0 ) ? 1 : 0;
						// SkillIDList slot t corresponds to JoinSkillID entry t-s. Example: with a
						// base passive, t=0 gives -1 and hides the overlay, while t=1 reads
						// JoinSkillID[0] and shows the overlay when its Main flag is false.
						if( t-s >= 0 && JoinSkillID.Length > t-s ) {
							m.PassiveIconOver.SetActive( !JoinSkillID[t-s].Main );
						}else{
							m.PassiveIconOver.SetActive( false );
						}
						
						m.PassiveIConSel.SetActive( false );
						m.PassiveIConBlack.SetActive( ( ID == -2 ) );	//アイコン群の８枚目.パッシブスキルがセットされていないなら表示.
						// Example: BeforeID 12,5 against slots 12,5,7,0 marks only slot 2, because
						// 7 differs from the default -2 and is positive.
						m.PassiveIConAdd.SetActive( ( ID != b_ID && ID > 0 ) );	//合成した追加のパッシブスキルIDが登録されているなら当然０以上.
								
						//固定パッシブの表示
						if( mainMonster.MonsterStatus.CheckFixingPassive() ) {
							// With a fixed passive, only slot 0 shows the fix marker.
							m.PassiveIConFix.SetActive( t == 0 );
						}else{
							m.PassiveIConFix.SetActive( false );
						}
						
						// The list for this view model is created on first use.
						if( !PassiveIconSubList.ContainsKey( i ) ) {
							PassiveIconSubList.Add( i, new List<HomePassiveIconSubModel>() );
						}
						PassiveIconSubList[i].Add( m );
					}
				}
			}
			
		}
		// Waits one more frame after the last creation before reporting completion.
		yield return 0;
		Finish();
	}
	
	/// <summary>
	/// The anchor and status arguments are passed to the coroutine in its own parameter order,
	/// status first.
	/// </summary>
	public void SetCreateObject_ThumbNailSubIcon( GameObject Anchors, MonsterStatusInfo MonsterStatus, bool GraphicReflesh, Handler Finish )
	{		
		CoroutineObject.StartCoroutine( CreateObject_ThumbNailSubIcon( MonsterStatus, Anchors, GraphicReflesh, Finish ) );
	}
	
	/// <summary>
	/// Without a graphic refresh nothing is created and Finish runs at once. Since StartCoroutine
	/// runs up to the first yield, that happens before SetCreateObject_ThumbNailSubIcon returns.
	/// </summary>
	IEnumerator CreateObject_ThumbNailSubIcon( MonsterStatusInfo MonsterStatus, GameObject Anchor, bool GraphicReflesh, Handler Finish )
	{
		GameObject obj = null;
		bool loop = false;
		if( GraphicReflesh )
		{
			//UnitBoxBaseサブアイコンの生成
			loop = true;
			AbstractManager<HomeFactory>.GetInstance().CreatePartsObjectModel( HomePartsPfefabsModel.PartsName.UnitSaleParts, delegate( GameObject a ) { obj = a; loop = false; } );
			while( loop ) yield return 0;
			
			if( obj != null )
			{
				obj.transform.parent = Anchor.transform;
				obj.transform.localPosition = Vector3.zero;
				obj.transform.localScale = Vector3.one;
				obj.ChangeLayer( Anchor.layer );
				HomeUnitBoxPartsModel partsModel = obj.GetComponent<HomeUnitBoxPartsModel>();
				// Everything on the parts prefab is hidden first, then only the level and
				// plus-stat groups are turned back on.
				partsModel.HideAllGameObjects();
				
				partsModel.LevelObject.SetActive( true );
				for( int i = 0 ; i < partsModel.LevelCount.Length ; i++ )
				{
					// Example: at Level 50 with MaxLevel 50, the first level text shows the max
					// level with a style prefix and inline styling on, while any later text shows
					// plain "LV.50".
					if( i == 0 && MonsterStatus.Level >= MonsterStatus.baseStatus.MaxLevel ) {
						partsModel.LevelCount[i].inlineStyling = true;
						partsModel.LevelCount[i].text = "^m09LV."+MonsterStatus.baseStatus.MaxLevel.ToString();
					}else{
						partsModel.LevelCount[i].text = "LV."+MonsterStatus.Level.ToString();
					}
				}
				
				partsModel.PlusStatus.SetActive( true );
				for( int i = 0 ; i < partsModel.PlusHP.Length ; i++ )
				{
					partsModel.PlusHP[i].text = "+"+MonsterStatus.HPPlus.ToString();
				}
				for( int i = 0 ; i < partsModel.PlusATK.Length ; i++ )
				{
					partsModel.PlusATK[i].text = "+"+MonsterStatus.ATKPlus.ToString();
				}
				for( int i = 0 ; i < partsModel.PlusREC.Length ; i++ )
				{
					partsModel.PlusREC[i].text = "+"+MonsterStatus.RECPlus.ToString();
				}
				
				ala.Add( obj );
			}
		}
		// Finish is called whether or not the parts object was created, so the caller's wait loop
		// always ends.
		Finish();
	}
}
