/*
 * Adjusts the shop purchase quantity. A nonzero kind[1] starts a hold-repeat coroutine; otherwise
 * the step in kind[0] is applied once and Finish runs at once. CheckPurchase clamps the new count
 * between 1 and the exchange maximum for the selected item, then stores it and refreshes the view.
 */
using System.Collections;
using UnityEngine;

public class HomeCommand50 : HomeCommandBase
{
	public HomeCommand50()
	{
	}

	public override int ID
	{
		get
		{
			return (49);
		}
	}

	public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		int value = kind[0]; // : ( 0:数量調整、1以上:長押し判定, 値 : 加算 ).
		bool bHold = kind[1] == 0 ? false : true;

		if (bHold)
		{
			// 長押し.
			CoroutineObject.StartCoroutine(HoldCheckCoroutine(value, CallButton, Finish));
		}
		else
		{
			CheckPurchase(value);
			Finish();
		}
	}

	private void CheckPurchase(int value)
	{
		int count = AbstractManager<ShopManager>.GetInstance().PurchaseNum;
		int max = AbstractManager<ShopManager>.GetInstance().CalculateExchangeMax(AbstractManager<ShopManager>.GetInstance().ItemSelectIndex);

		// A step of 0 jumps to the maximum. For example, with count 3 and max 10, a step of 0
		// gives 10, +1 gives 4, and -5 gives -2, which is clamped to 1.
		if (value == 0)
		{ // 最大.
			count = max;
		}
		else
		{
			count = count + value;
		}

		if (count <= 0)
		{
			count = 1;
		}
		else if (count > max)
		{
			count = max;
		}

		AbstractManager<ShopManager>.GetInstance().SetPurchaseNum(count);

		AbstractManager<HomeInnerScreenManager>.GetInstance().ViewRefleshMain(false, false, null, true);
	}

	private IEnumerator HoldCheckCoroutine(int val, tk2dButton button, Handler Finish)
	{
		BoxCollider collider = button.gameObject.GetComponent<BoxCollider>();

		// The step repeats every 0.2 seconds while the primary button is held and the ray through
		// the inner camera still hits this button's collider. Releasing the button or sliding off
		// it ends the loop and calls Finish.
		while (Input.GetMouseButton(0))
		{
			if (collider == null) { break; }

			Ray ray = AbstractManager<WindowManager>.GetInstance().GetInnerCamera().ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;

			if (collider.Raycast(ray, out hit, Mathf.Infinity) == ( true ))
			{ // 押下判定.

				// 回数購入.
				CheckPurchase(val);

				yield return new WaitForSeconds(0.2f);
			}
			else
			{
				break;
			}
		}

		Finish();
	}
}
