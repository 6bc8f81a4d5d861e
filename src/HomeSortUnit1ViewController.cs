/*
 * Keeps the sort and filter panel buttons in step with the sort state that BoxManager currently
 * holds. AddModel collects each view's sort model. ViewUpdate reads the current sort type, sort
 * attribute, filter attributes and ability filter buttons and hands them to SetMonsterSortRoot.
 * SetMonsterSortRoot shows only the panel whose SortType matches and switches each button's on and
 * off objects.
 */
using UnityEngine;
using System.Collections.Generic;

public class HomeSortUnit1ViewController : HomeViewControllerBase {

	/// <summary>
	/// Filled only by AddModel, in step with HomeSortList, so both lists hold one entry per
	/// registered view.
	/// </summary>
	List<HomeSortUnit1ViewModel> ViewModels;
	List <HomeMonsterSortModel> HomeSortList;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="type">Type.</param>
	/// <param name="CoroutineObj">Coroutine object.</param>
	public HomeSortUnit1ViewController(PlayerInfoManager.UIStatusParameter type, MonoBehaviour CoroutineObj)
		:base(type,CoroutineObj){
		ViewModels=new List<HomeSortUnit1ViewModel>();
		HomeSortList=new List<HomeMonsterSortModel>();
	}

	/// <summary>
	/// モデルの追加
	/// </summary>
	/// <param name="m">M.</param>
	public override void AddModel(HomeInnerUIStatusValueModel m){
		base.AddModel(m);
		// The value object has to carry a HomeSortUnit1ViewModel; its SortModel supplies the panel
		// infos that SetMonsterSortRoot walks.
		HomeSortUnit1ViewModel model=m.ValueObject.GetComponent<HomeSortUnit1ViewModel>();
		ViewModels.Add(model);
		HomeSortList.Add(model.SortModel);
	}

	/// <summary>
	/// 表示の更新
	/// </summary>
	/// <param name="GraphicReflesh">If set to <c>true</c> graphic reflesh.</param>
	/// <param name="Finish">Finish.</param>
	public override void ViewUpdate(bool GraphicReflesh,Handler Finish){
		// The base update runs first, and then the buttons are set from BoxManager's current sort
		// state.
		base.ViewUpdate(GraphicReflesh,Finish);

		//現在のソートを反映
		SetMonsterSortRoot(
			AbstractManager<BoxManager>.GetInstance().NowSortType,
			AbstractManager<BoxManager>.GetInstance().NowSortAttribute,
			AbstractManager<BoxManager>.GetInstance().GetOnBoxFilterAttributeToArray(),
			AbstractManager<BoxManager>.GetInstance().GetEnabledAbilityFilterButtons());
	}

	/// <summary>
	/// ソート反映
	/// </summary>
	/// <param name="type">ソートタイプ</param>
	/// <param name="OnBoxSort">オンボックスのソートタイプ</param>
	/// <param name="OnFilter">Filter.</param>
	/// <param name="OnAbilityFilter">アビリティフィルター.</param>
	public void SetMonsterSortRoot(BoxManager.BoxSortType type,UnitListComparer.UnitListSortAttribute OnBoxSort,BoxManager.BoxFilterAttribute[] OnFilter,BoxManager.AbilityFilterButtonType[] OnAbilityFilter){

		//フィルター検索用のリストを作製
		List<int> onfilter=new List<int>();
		// The enum values are cast to int so they can be compared with each button's integer ID
		// through Contains.
		for(int i=0;i<OnFilter.Length;i++){
			onfilter.Add((int)OnFilter[i]);
		}

		List<int> onAbilityfilter=new List<int>();
		for(int i=0;i<OnAbilityFilter.Length;i++){
			onAbilityfilter.Add((int)OnAbilityFilter[i]);
		}

		// Every registered view is set the same way, so all copies of the panel show the same
		// state.
		for(int j=0;j<HomeSortList.Count;j++){
			//ソートルートオブジェクト,ボタンオンオフオブジェクトの取得
			MonsterSortRootInfoModel[] infos=HomeSortList[j].Infos;	
			for(int h=0;h<infos.Length;h++){
				//オンボタンの表示,ウィンドウの表示パレント
				bool selected=infos[h].SortType==type;
				// Only the panel whose SortType equals the requested type is active; every other
				// panel is hidden and shows its off button.
				infos[h].RootObject.SetActive(selected);

				//ボタンのオンオフ
				infos[h].ButtonOff.SetActive(!selected);
				infos[h].ButtonOn.SetActive(selected);

				//ソートボタンの画像の切り替え
				MonsterSortTypeButtonModel[] buttons=infos[h].Buttons;
				// Sort allows one choice: only the button whose ID equals (int)OnBoxSort is on.
				// For example, if OnBoxSort casts to 3, button ID 3 is on and all the others are
				// off.
				if(infos[h].SortType==BoxManager.BoxSortType.Sort){
					for(int i=0;i<buttons.Length;i++){
						bool isOn=(int)OnBoxSort==buttons[i].ID;
						buttons[i].ButtonOn.SetActive(isOn);
						buttons[i].ButtonOff.SetActive(!isOn);
					}
				}else if(infos[h].SortType==BoxManager.BoxSortType.Filter){

					//フィルターソートの場合、複数可能なオンオフ方法
					for(int i=0;i<buttons.Length;i++){
						// Filters allow several choices: any button whose ID is in the list is on.
						// An empty filter array turns every button off.
						bool isOn=onfilter.Contains(buttons[i].ID);
						buttons[i].ButtonOn.SetActive(isOn);
						buttons[i].ButtonOff.SetActive(!isOn);
					}
				}else if(infos[h].SortType==BoxManager.BoxSortType.AbilityFilter){

					//アビリティフィルターの場合、複数可能なオンオフ方法
					for(int i=0;i<buttons.Length;i++){
						// Ability filters follow the same rule against their own list. Panels of
						// any other SortType keep their button images as they are.
						bool isOn=onAbilityfilter.Contains(buttons[i].ID);
						buttons[i].ButtonOn.SetActive(isOn);
						buttons[i].ButtonOff.SetActive(!isOn);
					}
				}
			}
		}
	}
}
