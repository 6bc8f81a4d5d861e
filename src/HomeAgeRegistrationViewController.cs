/*
 * Keeps birth year and month fields on age registration views in step with two managers. Adding a
 * view wipes ShopManager's pending birth year and month and blanks its labels. ViewUpdate then
 * shows either the date returned by PurchaseConnectionManager, with the pickers locked, or
 * ShopManager's pending values, with the pickers usable.
 */
using UnityEngine;
using System.Collections.Generic;

public class HomeAgeRegistrationViewController : HomeViewControllerBase {
	
	List<HomeAgeRegistrationViewModel> ViewModels;
	
	public HomeAgeRegistrationViewController (PlayerInfoManager.UIStatusParameter type,MonoBehaviour coroutineObj) : base (type,coroutineObj)
	{
		ViewModels = new List<HomeAgeRegistrationViewModel>();
	}
	public override void AddModel (HomeInnerUIStatusValueModel m)
	{
		base.AddModel (m);
		
		HomeAgeRegistrationViewModel model = m.ValueObject.GetComponent<HomeAgeRegistrationViewModel>();
		ViewModels.Add(model);
		// The shop's pending year and month are reset each time a view is registered, so the
		// registration screen starts blank and ViewUpdate shows empty text until those values are
		// set again.
		AbstractManager<ShopManager>.GetInstance().SetBirthMonth(string.Empty);
		AbstractManager<ShopManager>.GetInstance().SetBirthYear(string.Empty);
		model.BirthYearText.text = string.Empty;
		model.BirthMonthText.text = string.Empty;
	}
	public override void ViewUpdate (bool GraphicReflesh, Handler Finish)
	{
		string[] birthYearMonth = AbstractManager<PurchaseConnectionManager>.GetInstance().GetBirthYearMonth();
		for(int i=0;i<ViewModels.Count;i++){
			// A null result means no birth date is on record, so the pending ShopManager values
			// are shown and both buttons stay enabled. Otherwise element 0 fills the year label
			// and element 1 the month label, and both buttons are disabled.
			if(birthYearMonth == null){
				ViewModels[i].BirthYearText.text = AbstractManager<ShopManager>.GetInstance().BirthYear;
				ViewModels[i].BirthMonthText.text = AbstractManager<ShopManager>.GetInstance().BirthMonth;
				ViewModels[i].BirthYearButton.enabled = true;
				ViewModels[i].BirthMonthButton.enabled = true;
			}else{
				ViewModels[i].BirthYearText.text = birthYearMonth[0];
				ViewModels[i].BirthMonthText.text = birthYearMonth[1];
				ViewModels[i].BirthYearButton.enabled = false;
				ViewModels[i].BirthMonthButton.enabled = false;
			}
		}
		base.ViewUpdate (GraphicReflesh, Finish);
	}
}
