/*
 * Drives the home item screen: each registered view gets a card list of the player's rod material
 * items, and a no-item message is shown when the player has none. AddModel keeps ViewModels,
 * VariableControllers and the base model list in the same order. ViewUpdate builds the lists one
 * at a time in a coroutine and calls Finish after the last one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HomeItemsViewController : HomeViewControllerBase {

	private List<HomeItemsViewModel> ViewModels;
	private List<HomeVariableItemsController> VariableControllers;
	
	public HomeItemsViewController(PlayerInfoManager.UIStatusParameter type, MonoBehaviour CoroutineObj)
	:base(type,CoroutineObj)
	{
		ViewModels = new List<HomeItemsViewModel>();
		VariableControllers = new List<HomeVariableItemsController>();
	}
	
	public override void AddModel(HomeInnerUIStatusValueModel m){
		base.AddModel(m);
		
		HomeItemsViewModel ViewModel;
		ViewModel = m.ValueObject.GetComponent<HomeItemsViewModel>();
		
		ViewModels.Add(ViewModel);
		
		VariableControllers.Add(new HomeVariableItemsController(ViewModel.VariableModel,CoroutineObject));
	}
	
	public override void Destroy(){
		// The card list objects are deleted after base teardown.
		base.Destroy();
		
		for(int i = 0; i < VariableControllers.Count;i++)
		{
			VariableControllers[i].ObjectDelete();
		}
	}
	
	public override void ViewUpdate(bool GraphicReflesh, Handler Finish)
	{
		// The base receives null so the caller's Finish runs only when every list is built.
		base.ViewUpdate(GraphicReflesh,null);
		CoroutineObject.StartCoroutine(ViewUpdateCoroutine(GraphicReflesh,Finish));
	}
	
	private IEnumerator ViewUpdateCoroutine(bool GraphicReflesh, Handler Finish)
	{
		//アイテムリストと、アイテムのステータスを取得
		ItemPossessionInfo[] Items = AbstractManager<ItemPossessionManager>.GetInstance().GetItemList(ItemDefineManager.ItemCategoryType.RodMaterial);
		
		//アイテムカードリストの制作
		for(int i = 0; i < VariableControllers.Count; i++)
		{
			bool loop = true;
			// The same item array feeds every list; the loop yields frames until the build
			// callback clears loop.
			VariableControllers[i].SetCreateObjects(Items,VariableReflesh,delegate(){loop = false;});
			while(loop){
				yield return 0;
			}
			
			if(ViewModels[i].NoItemMessage != null)
			{
				// The message is shown only for an empty list and is skipped when the view leaves
				// it unassigned.
				ViewModels[i].NoItemMessage.SetActive(Items.Length == 0 ? true : false);
			}
			
			// The scroll limit uses the freshly built list height, so it must follow the build.
			if(model[i].ScrollMoveFlg){
				AbstractManager<ScrollManager>.GetInstance().SetMoveMaxPosition(ScrollTouchIDDict[i],VariableControllers[i].GetNowVariableModelHeight());
			}
		}
		Finish();
	}
	
	//Update毎の描画処理
	public override void Update()
	{
		base.Update();
		for(int i = 0; i < VariableControllers.Count; i++){
			VariableControllers[i].ActiveUpdate(0.0f,1.0f,0.0f,1.0f);
		}
	}
	
}
