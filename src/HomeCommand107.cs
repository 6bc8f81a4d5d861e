/*
 * Shows, in an OK-only window, the detail text of one power-up material of the rod set for
 * evolution. kind[0] selects the material, and Finish runs after the window closes.
 */
using System.Collections;
using UnityEngine;

public class HomeCommand107 : HomeCommandBase
{
	public HomeCommand107()
	{
	}
	
	public override int ID
	{
		get
		{
			return 106;
		}
	}

	public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		int index = kind[0];
		CoroutineObject.StartCoroutine(this.ExecCoroutine(index, Finish));
	}
	
	private IEnumerator ExecCoroutine(int index, Handler Finish)
	{
		RodBoxInfo EvolRodStatus = AbstractManager<RodViewManager>.GetInstance().GetEvolRodInfo();
		RodStatus.PowerUpMaterialStatus[] ItemIDs = EvolRodStatus.BaseStatus.MaterialMasterIDs;
		// An index at or past the material list length shows nothing, and Finish runs at once.
		if (ItemIDs.Length > index)
		{
			ItemInfoModelBase murModel = AbstractManager<ItemDefineManager>.GetInstance().GetItemInfo(7, ItemIDs[index].MaterialID);
			string text = murModel.DetailText;
			bool loop = true;
			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen(0, text, SimpleWindowManager.ButtonType.OK_Only, new HandlerINT(delegate(int a)
			{
				loop = false;
				return;
			}));
			while (loop)
			{
				yield return 0;
			}
			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
		}
		Finish();
		yield break;
	}
}
