/*
 * Runs an in-app purchase started from the home screen. ExecCoroutine shows a "move_store"
 * confirmation naming the product at kind[0] with its price, or treats a negative index as already
 * confirmed. On answer 1 it runs ExecPurchase on the model and waits for its callback.
 * ExecPurchase sends the product ID, or null for a negative index, to PurchaseConnectionManager,
 * polls IsBusy, and maps the result code to a message window, adding a billing-limit notice after
 * the amount-over error. The code is passed back through the HandlerINT, and finish runs whether
 * or not a purchase happened.
 */
using System.Collections;

public class HomeCommand103 : HomeCommandBase
{
    public HomeCommand103()
	{
	}
	
	public override int ID
	{
		get
		{
			return 102;
		}
	}

	public override void Exec(HomeInnerModel model, int[] kind, HomeFactory.HomeScreenType type, int StateID, tk2dButton CallButton, Handler Finish)
	{
		model.StartCoroutine(this.ExecCoroutine(model, kind[0], Finish));
	}
	
	private IEnumerator ExecCoroutine(HomeInnerModel model, int index, Handler finish)
	{
		bool loop = true;
		int answer = 0;
		// A negative index skips the confirmation and leads to a request with no product ID.
		if (index >= 0)
		{
			CProductList[] productList = AbstractManager<PurchaseConnectionManager>.GetInstance().GetProductList();
			AbstractManager<SystemMessageManager>.GetInstance().ShowSystemMessage("move_store", 0, new HandlerINT(delegate(int x)
			{
				loop = false;
				answer = x;
				return;
			}), new object[]
			{
				productList[index].Name,
				productList[index].Price.ToString()
			});
			while (loop)
			{
				yield return 0;
			}
			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
		}
		else
		{
			answer = 1;
		}
		// Only answer 1 starts the purchase; otherwise finish runs at once.
		if (answer == 1)
		{
			bool waitCoroutine = true;
			int resultCode;
			model.StartCoroutine(this.ExecPurchase(index, new HandlerINT(delegate(int r)
			{
				resultCode = r;
				waitCoroutine = false;
				return;
			})));
			while (waitCoroutine)
			{
				yield return 0;
			}
		}
		finish();
		yield break;
	}
	
	private IEnumerator ExecPurchase(int index, HandlerINT finish)
	{
		// Starts the purchase manager if no instance exists yet, so the Request below has an
		// instance to call.
		if (AbstractManager<PurchaseConnectionManager>.GetInstance() == null)
		{
			PurchaseConnectionManager.Startup();
		}
		PurchaseConnectionManager man = AbstractManager<PurchaseConnectionManager>.GetInstance();
		string productID;
		if (index >= 0)
		{
			CProductList[] plist = man.GetProductList();
			productID = plist[index].ProductId;
		}
		else
		{
			productID = null;
		}
		man.Request(productID);
		// Request is asynchronous; the result code is read only after IsBusy turns false.
		while (man.IsBusy())
		{
			yield return 0;
		}
		PurchaseConnectionManager.ResultCode code = man.GetResultCode();
		// DoNothing only closes any open window and shows no message.
		if (code == PurchaseConnectionManager.ResultCode.PurchaseRequest_DoNothing)
		{
			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
		}
		else if (code == PurchaseConnectionManager.ResultCode.PurchaseRequest_Success)
		{
			bool wait = true;
			AbstractManager<SystemMessageManager>.GetInstance().ShowSystemMessage("purchase_completion", 0, new HandlerINT((int x) =>
			{
				wait = false;
				return;
			}), new object[0]);
			while (wait)
			{
				yield return 0;
			}
			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
		}
		else
		{
			bool wait2 = true;
			bool showLimit = false;
			// Each error case opens one window whose callback clears wait2, and all of them share
			// the wait loop below.
			switch (code)
			{
			case PurchaseConnectionManager.ResultCode.PurchaseRequestPrecede_MaxOverError:
				AbstractManager<SystemMessageManager>.GetInstance().ShowSystemMessage(SystemMessageManager.GroupType.ConnectErrorMessage, 79, new HandlerINT((int x) =>
				{
					wait2 = false;
					return;
				}), new object[0]);
				break;
			// Only this case sets showLimit, so a second "billing_limit" window follows once the
			// first one is closed.
			case PurchaseConnectionManager.ResultCode.PurchaseRequestPrecede_AmountOverError:
				AbstractManager<SystemMessageManager>.GetInstance().ShowSystemMessage(SystemMessageManager.GroupType.ConnectErrorMessage, 78, new HandlerINT((int x) =>
				{
					wait2 = false;
					return;
				}), new object[0]);
				showLimit = true;
				break;
			case PurchaseConnectionManager.ResultCode.PurchaseRequestPrecede_FaildError:
				AbstractManager<SystemMessageManager>.GetInstance().ShowSystemMessage("buy_error1", 0, new HandlerINT((int x) =>
				{
					wait2 = false;
					return;
				}), new object[0]);
				break;
			case PurchaseConnectionManager.ResultCode.PurchaseRequestPurchase_CancelError:
				AbstractManager<SystemMessageManager>.GetInstance().ShowSystemMessage("buy_cancel", 0, new HandlerINT((int x) =>
				{
					wait2 = false;
					return;
				}), new object[0]);
				break;
			case PurchaseConnectionManager.ResultCode.PurchaseRequestPurchase_FaildError:
			case PurchaseConnectionManager.ResultCode.PurchaseRequestPurchase_RestoreFailed:
			case PurchaseConnectionManager.ResultCode.PurchaseRequestPurchase_NetworkError:
				AbstractManager<SystemMessageManager>.GetInstance().ShowSystemMessage("buy_error2", 0, new HandlerINT((int x) =>
				{
					wait2 = false;
					return;
				}), new object[0]);
				break;
			case PurchaseConnectionManager.ResultCode.PurchaseRequestSucceed_FaildError:
				AbstractManager<SystemMessageManager>.GetInstance().ShowSystemMessage("buy_error3", 0, new HandlerINT((int x) =>
				{
					wait2 = false;
					return;
				}), new object[0]);
				break;
			case PurchaseConnectionManager.ResultCode.PurchaseRequestSucceed_NetworkError:
				AbstractManager<SystemMessageManager>.GetInstance().ShowSystemMessage("buy_error4", 0, new HandlerINT((int x) =>
				{
					wait2 = false;
					return;
				}), new object[0]);
				break;
			// Codes not listed fall back to a plain OK-only window with fixed text.
			default:
			{
				string text = "通信エラーが発生しました。\n電波状況を確認してください。\n";
				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen(0, text, SimpleWindowManager.ButtonType.OK_Only, new HandlerINT((int x) =>
				{
					wait2 = false;
					return;
				}));
				break;
			}
			}
			while (wait2)
			{
				yield return 0;
			}
			AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
			if (showLimit)
			{
				wait2 = true;
				AbstractManager<SystemMessageManager>.GetInstance().ShowSystemMessage("billing_limit", 0, new HandlerINT((int x) =>
				{
					wait2 = false;
					return;
				}), new object[0]);
				while (wait2)
				{
					yield return 0;
				}
				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
			}
		}
		// Every path, including success and DoNothing, reports the raw code as an int.
		finish((int)code);
		yield break;
	}
}
