/*
 * Runs in-app purchasing by polling rather than return values: callers start a job, then read
 * IsBusy, GetResultCode and m_phase until the busy flag clears. The product-list job gets offers
 * from the server through APIManager and, on Android, checks each product with PurchaseManager one
 * at a time before publishing the list. The purchase job goes through server charge-begin, store
 * purchase, server charge-end and consume, each step ending in a callback that starts the next. A
 * record of the purchase in progress is saved to purchased.xml at several steps, so a later
 * Request can resume from the step the record shows. Each step assigns PurchaseManager's event
 * fields before its async call and clears or reassigns them when the step ends; off Android,
 * several store calls are replaced by direct calls to the next step.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/** ***************************************************************************
 * @file
 * @brief 購入モジュールのインターフェース
 ** **************************************************************************/

public class PurchaseConnectionManager : AbstractManager<PurchaseConnectionManager>
{
	/**
	 *  @enum Phase
	 * @brief モジュールの状態遷移
	 **/
	public enum Phase
	{
		None = 0,

		Init,

		// Generate Product List
		Request,
		GenerateProductList_1,			/// Generate Product List 1

		GenerateProductList_1_success,	/// Generate Product List 1 success

		GenerateProductList_2,			/// Generate Product List 2
		GenerateProductList_3,			/// Generate Product List 3
		GenerateProductList_Error,		/// Generate Product List error

		/// <summary>
		/// These three phases are set by the consume callback, the resume path and the inventory
		/// handler, not by the product-list or charge steps.
		/// </summary>
		ConsumeFinish,
		RequestResume,
		Locked,

		GetPurchaseList,

		// Purchase Request
		PrecedeProcessStart,			/// request DepositChargeBegin call
		PrecedeProcessSuccess,			/// request DepositChargeBegin success
		PrecedeProcessError,			/// request DepositChargeBegin error
		PurchaseStart,					/// purchase start
		PurchaseFinish,					/// purchase finish
		PurchaseFaild,					/// purchase faild
		SucceedProcessStart,			/// request DepositChargeEnd call
		SucceedProcessSuccess,			/// request DepositChargeEnd success
		SucceedProcessError,			/// request DepositChargeEnd error
		/**
		@see Request
		@see IsBusy
		@see GetResultCode
		@see ResultCode::PurchaseRequest_Success
		@see ResultCode::PurchaseRequest_DoNothing
		@see ResultCode::PurchaseRequestInit_NetworkError

		@see ResultCode::PurchaseRequestPrecede_NetworkError
		@see ResultCode::PurchaseRequestPrecede_AmountOverError
		@see ResultCode::PurchaseRequestPrecede_MaxOverError

		@see ResultCode::PurchaseRequestPurchase_NetworkError
		@see ResultCode::PurchaseRequestPurchase_CancelError
		@see ResultCode::PurchaseRequestPurchase_RestoreFailed

		@see ResultCode::PurchaseRequestSucceed_NetworkError

		@see ResultCode::PurchaseRequestConcume_FaildError
		*/
		Done,
	}

	/**
	 *  @enum ResultCode
	 * @brief モジュールの動作が完了した時の理由
	 **/
	public enum ResultCode
	{
		/// <summary>
		/// Positive values mean busy or success; negative values are failures grouped by hundreds
		/// per stage: -100s list fetch, -200s request setup, -300s charge-begin, -400s store
		/// purchase, -500s charge-end, -600s consume.
		/// </summary>
		None = 0,

		// Generate Product List
		ProductListGet_Busy = 100,				/// Generate Product List
		ProductListGet_Success = 101,			/// Success
		ProductListGet_NetworkError = -100,		/// Network error
		ProductListGet_BirthYearMonthError = -101,	/// date of birth Error
		ProductListGet_PurchaseLimitError = -102,	/// Purchase limit Error
		ProductListGet_PaidStoneMoreError = -103,	/// Paid jewel more than Error
		ProductListGet_StoneMoreError = -104,	/// Free jewel more than Error
		ProductListGet_FatalError = -105,		/// fetal error

		// Purchase Request
		PurchaseRequest_Busy = 200,						/// Purchase
		PurchaseRequest_Success = 201,					/// Success
		PurchaseRequest_DoNothing = 209,				/// Do nothing

		PurchaseRequestInit_NetworkError = -200,		/// Generate Product List error
		PurchaseRequest_FaildError = -201,		/// Purchase error

		PurchaseRequestPrecede_NetworkError = -300,		/// Precede error
		PurchaseRequestPrecede_FaildError = -301,			/// Precede faild
		PurchaseRequestPrecede_AmountOverError = -302,	/// Precede Amount over
		PurchaseRequestPrecede_MaxOverError = -303,		/// Precede Max over

		PurchaseRequestPurchase_NetworkError = -400,	/// Purchase error
		PurchaseRequestPurchase_FaildError = -401,		/// Purchase faild
		PurchaseRequestPurchase_CancelError = -402,		/// Purchase cancel
		PurchaseRequestPurchase_RestoreFailed = -403,	/// Purchase RestoreFailed ###ver1.87###

		PurchaseRequestSucceed_NetworkError = -500,		/// Succeed error
		PurchaseRequestSucceed_FaildError = -501,		/// Succeed Faild

		PurchaseRequestConcume_FaildError = -601,		/// Concume Faild
	}

	/// <summary>
	/// Set to true when a list fetch or purchase starts and back to false only when a final result
	/// code is written; callers poll it through IsBusy.
	/// </summary>
	private bool				m_bBusy;
	private ResultCode			m_resultCode;
	/// <summary>
	/// Public and rewritten at the entry of nearly every callback, so it shows the last step
	/// reached, not a final outcome.
	/// </summary>
	public Phase				m_phase;
	/// <summary>
	/// Server products waiting for store checks on Android; productItemCount indexes the one being
	/// checked, and the list is nulled once the chain ends.
	/// </summary>
	private	List<CProductList>	limitEnableProductList;
	private	int					productItemCount;
	private	List<CProductList>	m_productList;
	/// <summary>
	/// Holds the server reply only while the Android check chain runs; it is cleared on both
	/// completion paths.
	/// </summary>
	private	DepositGetProductListReceived	received;
	private	int					chargeableAmount;
	private	string				birthYearMonth;
	/// <summary>
	/// True while the current purchase began from a saved record; it changes how
	/// SucceedProcessSuccess consumes and which completion branch ConsumeFinish takes.
	/// </summary>
	private	bool				bResume;
	/// <summary>
	/// Set by RequestResume when the saved record is missing or has no BridgeTransId; ConsumeFinish
	/// then continues to a new purchase of requestProductId if one was given.
	/// </summary>
	private	bool				bResumeFaild;
	/**
	 * @var OnFinishedPurcahseEvent
	 * @brief Purchase finish event (for UI scene update)
	 **/
	public	System.Action<bool> OnFinishedPurcahseEvent;

	/// <summary>
	/// Product named in the last Request; null or empty means resume only, and it is cleared when a
	/// purchase ends through the failure or non-resume success branches.
	/// </summary>
	private	string				requestProductId;
	/// <summary>
	/// In-memory copy of the record kept in purchased.xml; its IsAdded and Consumed flags decide
	/// where a resume re-enters.
	/// </summary>
	private PurchaseInfo		purchaseInfo;
	/// <summary>
	/// Bridge transaction id from charge-begin or from the saved record, copied onto the store's
	/// PurchaseInfo in OnFinishedPurchase and sent with DepositChargeCancel on failure.
	/// </summary>
	private	string				tmpBridgeTransId;
	private static Handler		aps;
	/// <summary>
	/// Reset to empty by each Request and copied into the Token of each record that is saved.
	/// </summary>
	private string				requestProductToken = string.Empty;

	public	PurchaseConnectionManager() {}

	/// <summary>
	/// The body is empty, so every DebugLog call in this class produces no output.
	/// </summary>
	private void	DebugLog(string msg)
	{
	}

	/**  @see	GenerateProductList
	@see	PurchaseRequest
	@return	true: In operation
	@param	None
	@detail
	* Get operation state of the operation
	- IsBusy() → Return value: true Operating ,  false Finish
	**/
	public bool	IsBusy()
	{
		return m_bBusy;
	}

	/**  @see	RequestGetProductList
	@see	Request
	@return	Operation result
	@param	None
	@detail
	* Gets the operation result of the operation
	- GetResultCode() → Return value: Operation result
	**/
	public ResultCode	GetResultCode()
	{
		return m_resultCode;
	}


	// Object
	/**  @see	Awaked by MonoBehaviour
	@return	None
	@param	None
	@detail
	* Create. Start up this module
	- Startup()
	**/
	public static void	Startup()
	{
		// Adds the component only when no instance exists, so a repeated Startup adds no second
		// copy; it needs a GameObject named Manager, because Find returns null otherwise and
		// reading .gameObject then throws.
		if (PurchaseConnectionManager.GetInstance() == null)
		{
			GameObject goManager = GameObject.Find("Manager").gameObject;
			goManager.AddComponent<PurchaseConnectionManager>();
		}
	}

	/**  @see	
	@return	None
	@param	None
	@detail
	* Remove. Stop the module and destroy
	- Shutdown()
	**/
	public static void	Shutdown()
	{
	}

	/**  @see	Startup
	@see	GetInstance
	@return	None
	@param	None
	@detail
	* Executes initial processing of the module (automatically called only on the first Startup)<br>
	(MonoBehaviour.Awake)<br>
	Executed first in the object of the first Startup, next OnEnable
	**/
	public void	Awake()
	{
		// Resets all job state, then makes sure PurchaseManager exists on the same Manager object,
		// since every flow calls PurchaseManager.GetInstance() without a null check.
		m_resultCode			= ResultCode.None;
		m_bBusy					= false;
		m_phase					= Phase.None;
		m_productList			= new List<CProductList>();
		this.chargeableAmount	= 0;
		this.birthYearMonth		= string.Empty;

		if (PurchaseManager.GetInstance() == null)
		{
			GameObject goManager = GameObject.Find("Manager").gameObject;
			DebugLog("AddComponent<PurchaseManager>()");
			goManager.AddComponent<PurchaseManager>();
		}
	}

	/**  @see	Awake
	@return	None
	@param	None
	@detail
	* Hook event when module is enable<br>
	(MonoBehaviour.OnEnable)<br>
	This point is called twice immediately after startup<br>
	Executed in the order of Awake-OnEnable
	**/
	void	OnEnable()
	{
		DebugLog("attach");
	}

	/**  @see	Awake
	@return	None
	@param	None
	@detail
	* Execute the last process of the module<br>
	(MonoBehaviour.OnDestroy)<br>
	When Scene moves, when you delete this module
	**/
	void	OnDestroy()
	{
		// Clears the three PurchaseManager event fields so the store layer holds no delegates into
		// this destroyed component; GetProductList would throw afterwards because the list is now
		// null.
		m_productList = null;

		PurchaseManager pm = PurchaseManager.GetInstance();

		if (pm != null)
		{
			PurchaseManager.GetInstance().OnFinishedPurchaseEvent			= null;
			PurchaseManager.GetInstance().OnFinishedQueryInvenryEvent		= null;
			PurchaseManager.GetInstance().OnFinishedConsumeEvent			= null;
		}

		this.OnFinishedPurcahseEvent	= null;
	}

	/// <summary>
	/// Value from the last successful list fetch; 0 until one succeeds.
	/// </summary>
	public int	GetChargeableAmount()
	{
		return this.chargeableAmount;
	}

	public string[]	GetBirthYearMonth()
	{
		// Splits the stored text on '-' and parses the second part to drop leading zeros, e.g.
		// "1990-04" gives ["1990", "4"]; the text needs a '-' and a numeric second part, or Split
		// or int.Parse throws.
		if (this.birthYearMonth != string.Empty)
		{
			string[] items = this.birthYearMonth.Split('-');
			items[1] = int.Parse(items[1]).ToString();
			return items;
		}

		return null;
	}

	// Duplicate Launch (But processed asynchronously at one time)
	/**  @see	module state
	@see	GetResultCode
	@see	IsBusy
	@see	GetProductList
	@return	None
	@param	None
	@detail
	* Get choice of charging
	- RequestGetProductList() → Execution result：module state
	**/
	public void	RequestGetProductList()
	{
		// Marks the job busy and empties the previous list, so GetProductList returns an empty
		// array until the new list is ready.
		m_bBusy						= true;
		m_resultCode				= ResultCode.ProductListGet_Busy;
		m_phase						= Phase.GenerateProductList_1;
		m_productList.Clear();
		DepositGetProductListPost			post		= new DepositGetProductListPost();

		// The result arrives later through one of the two handlers, GetProductListSuccess or
		// GetProductListFaild; this method returns right away.
		AbstractManager<APIManager>.GetInstance().DepositGetProductList(
			new HandlerDepositGetProductListReceive(GetProductListSuccess),
			new HandlerINT(GetProductListFaild),
			post);
	}

	/// <summary>
	/// Copies the server array, stores the chargeable amount and birth year-month even when there
	/// are no products, then either publishes the list at once or starts the Android per-product
	/// check chain at index 0.
	/// </summary>
	void	GetProductListSuccess(DepositGetProductListReceived receive)
	{
		DebugLog("GetProductListSuccess() age_limit         : " + receive.AgeLimit);
		DebugLog("GetProductListSuccess() chargeable_amount : " + receive.ChargeableAmount);
		DebugLog("GetProductListSuccess() birth_year_month  : " + receive.BirthYearMonth);

		if (receive.ProductList != null)
		{
			DebugLog("GetProductListSuccess() Product count     : " + receive.ProductList.Length);
		}

		this.limitEnableProductList	= new List<CProductList>();

		if (receive.ProductList != null)
		{
			for (int index = 0; index < receive.ProductList.Length; ++index)
			{
				this.limitEnableProductList.Add(receive.ProductList[index]);
			}
		}

		this.chargeableAmount		= receive.ChargeableAmount;
		this.birthYearMonth			= receive.BirthYearMonth;

		if (this.limitEnableProductList.Count > 0)
		{
			this.received			= receive;
			this.productItemCount	= 0;

			// Off Android no store query is made: every server product is published as is and the
			// job ends with Success.
			if (Application.platform != RuntimePlatform.Android)
			{
				for (int index = 0; index < this.limitEnableProductList.Count; ++index)
				{
					m_productList.Add(this.limitEnableProductList[ index ]);
				}

				this.limitEnableProductList.Clear();
				this.limitEnableProductList		= null;
				this.received					= null;

				m_resultCode					= ResultCode.ProductListGet_Success;
				m_bBusy							= false;
			}
			else
			{
				// productItemCount was just set to 0, so the chain starts with the first product;
				// GeneratePurchaseList moves it forward.
				int next							= productItemCount;
				string productId					= this.limitEnableProductList[ next ].ProductId;

				ProductListRequest(productId);
			}
		}
		else
		{
			this.limitEnableProductList			= null;
			m_resultCode						= ResultCode.ProductListGet_Success;
			m_bBusy								= false;
		}
	}

	/// <summary>
	/// Server codes 70, 71, 83 and 84 map to their specific results; any other code, including
	/// transport failures, becomes ProductListGet_NetworkError.
	/// </summary>
	void	GetProductListFaild(int error)
	{
		m_phase = Phase.GenerateProductList_Error;
		DebugLog("GetProductListFaild : " + error.ToString());

		switch (error)
		{
			case 70:
				m_resultCode	= ResultCode.ProductListGet_BirthYearMonthError;
				break;
			
			case 71:
				m_resultCode	= ResultCode.ProductListGet_PurchaseLimitError;
				break;
			
			case 83:
				m_resultCode	= ResultCode.ProductListGet_PaidStoneMoreError;
				break;
			
			case 84:
				m_resultCode	= ResultCode.ProductListGet_StoneMoreError;
				break;
			
			default:
				m_resultCode	= ResultCode.ProductListGet_NetworkError;
				break;
		}

		m_bBusy								= false;;
	}

	/// <summary>
	/// Binds the events again before each product: an inventory result continues the chain, while a
	/// purchase event in this phase is treated as a failure. Each product gets its own Initialize,
	/// and GeneratePurchaseList calls FinalizePurchaseManager after each one.
	/// </summary>
	void	ProductListRequest(string productId)
	{
		m_phase						= Phase.GenerateProductList_2;

		PurchaseManager.GetInstance().OnFinishedPurchaseEvent			= GeneratePurchaseListFaild;
		PurchaseManager.GetInstance().OnFinishedQueryInvenryEvent		= GeneratePurchaseList;
		PurchaseManager.GetInstance().OnFinishedConsumeEvent			= null;

		// In the shown code this is reached only from Android paths, so this early return matters
		// only if it is called from elsewhere.
		if (Application.platform != RuntimePlatform.Android)
		{
			return;
		}

		PurchaseManager.GetInstance().Initialize(delegate(bool result)
		{
				if (result == true)
				{
					DebugLog("GetPurchasedItemList : " + productId);
					PurchaseManager.GetInstance().GetPurchasedItemList(productId);
				}
				else
				{
					DebugLog("ProductList  Initialize() : faild");
					// A failed Initialize stops the chain; the coroutine shows the message and
					// ends the job with ProductListGet_FatalError.
					StartCoroutine(ProductListInitializeErroreMsg());
				}
				return;
			});
	}

	/// <summary>
	/// Opens a one-button window and yields once per frame until its handler clears loop; m_bBusy
	/// stays true until the window is closed.
	/// </summary>
	IEnumerator	ProductListInitializeErroreMsg()
	{
		string msg = "Google アカウントでログインしていないか\nGoogle アカウントの問題のため\n購入できるものがありません";
		DebugLog("ProductList  Initialize() : faild end");
		bool loop = true;
		
		AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowOpen(1, msg, SimpleWindowManager.ButtonType.OK_Only,

			new HandlerINT(
				delegate(int handle)
				{ 
					loop = false;
				}));
		
		while (loop)
		{
			yield return 0;
		}
		
		AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
		m_resultCode	= ResultCode.ProductListGet_FatalError;
		m_bBusy			= false;
	}

	/// <summary>
	/// Both branches add the current product, so the inventory result does not filter the list; it
	/// only moves the chain on. With 3 products the count goes 0→1→2→3, and at 3 the else branch
	/// publishes the list.
	/// </summary>
	void	GeneratePurchaseList(List<PurchaseInfo> skus)
	{
		m_phase = Phase.GenerateProductList_3;

		if (skus != null && skus.Count != 0)
		{
			DebugLog("GeneratePurchaseList : skus OK");

			int next						= productItemCount;
			m_productList.Add(this.limitEnableProductList[ next ]);
		}
		else
		{
			DebugLog("GeneratePurchaseList : skus not found");
			int next						= productItemCount;
			m_productList.Add(this.limitEnableProductList[ next ]);
		}

		PurchaseManager.GetInstance().OnFinishedPurchaseEvent			= null;
		PurchaseManager.GetInstance().OnFinishedQueryInvenryEvent		= null;
		PurchaseManager.GetInstance().FinalizePurchaseManager();

		productItemCount++;

		if (productItemCount < this.limitEnableProductList.Count)
		{
			int next							= productItemCount;
			string productId					= this.limitEnableProductList[ next ].ProductId;

			DebugLog("GeneratePurchaseList : process " + productItemCount);
			ProductListRequest(productId);
		}
		else
		{
			this.limitEnableProductList.Clear();
			this.limitEnableProductList			= null;
			this.received						= null;

			m_resultCode = ResultCode.ProductListGet_Success;
			m_bBusy = false;

			DebugLog("GeneratePurchaseList : end");
		}
	}

	/// <summary>
	/// Any purchase event during list building, RestoreFailed included, discards the partial list
	/// and ends the job with ProductListGet_FatalError.
	/// </summary>
	void	GeneratePurchaseListFaild(PurchaseManager.PurchaseResult result, PurchaseInfo info)
	{
		m_phase = Phase.PurchaseFinish;
		DebugLog("GeneratePurchaseListFaild:" + result);

		if (result == PurchaseManager.PurchaseResult.RestoreFailed)
		{
			// Restore faild は初回成功を防ぐ為、スルーする ver1.87
		}

		PurchaseManager.GetInstance().OnFinishedPurchaseEvent			= null;
		PurchaseManager.GetInstance().OnFinishedQueryInvenryEvent		= null;
		PurchaseManager.GetInstance().FinalizePurchaseManager();

		m_productList.Clear();
		m_resultCode = ResultCode.ProductListGet_FatalError;
		m_bBusy = false;
	}

	/// <summary>
	/// Returns a new array copy of the list, so callers cannot change the stored list.
	/// </summary>
	public CProductList[]	GetProductList()
	{
		CProductList[] result	= null;

		result					= m_productList.ToArray();

		return result;
	}
	// Duplicate Launch (But processed asynchronously at one time)


	/**  @see	Purchase flow [ I. Request → II. Purchase → III. Confirm the result ]
	@see	GetResultCode
	@see	IsBusy
	@param	productId Product ID
	@return	None
	@detail
	* Request Purchase Purchase seat
	- Request(string productId) → Execution result：module state
	**/
	/// [ I. Purchase flow  Request ]
	public void	Request(string productId)
	{
		// Setting busy and a Busy code first makes even the resume-only early exit go through the
		// normal polling contract.
		m_bBusy = true;
		m_resultCode = ResultCode.PurchaseRequest_Busy;
		m_phase = Phase.Request;

		DebugLog("Purchase Request() : " + productId);
		
		// Resume
		if (productId == null || productId.Length == 0)
		{
			// With no product id and no saved record there is nothing to resume, so the job ends
			// at once with DoNothing.
			if (IsPurchaseTempFileExist() == false)
			{
				m_phase = Phase.Done;
				m_resultCode = ResultCode.PurchaseRequest_DoNothing;
				m_bBusy = false;
				DebugLog("Purchase Request() resume nothing");
				return;
			}
		}

		requestProductId = productId;
		purchaseInfo = null;

		requestProductToken = string.Empty;

		// A saved record takes priority over the new product. If the resume completes normally,
		// the job ends with Success and requestProductId is not bought in this call.
		if (Application.platform != RuntimePlatform.Android)
		{
			if (IsPurchaseTempFileExist())
			{
				bResume = true;
				RequestResume();
			}
			else
			{
				bResume = false;
				PrecedeProcessRetry();
			}

			return;
		}

		DebugLog("call PurchaseManager.GetInstance().Initialize()");

		PurchaseManager.GetInstance().Initialize(delegate(bool result)
		{
				if (result == true)
				{
					if (IsPurchaseTempFileExist())
					{
						bResume = true;
						RequestResume();
					}
					else
					{
						bResume = false;
						PrecedeProcessRetry();
					}
				}
				else
				{
					DebugLog("Purchase  Initialize() : faild");
					// A failed store Initialize is reported as Precede_NetworkError, and
					// OnFinishedPurcahseEvent is not raised.
					m_resultCode = ResultCode.PurchaseRequestPrecede_NetworkError;
					m_bBusy = false;
				}
				return;
			});
	}

	/// [ Purchase flow  after get GetInstance().GetPurchasedItemList ]

	void	RequestResume()
	{
		// A missing record or an empty BridgeTransId marks the resume as failed and calls
		// ConsumeFinish(true), which deletes the file before the next step runs.
		m_phase = Phase.RequestResume;
		DebugLog("request ResumePurchase()");

		// Load
		LoadPurchaseTempFile(out purchaseInfo);

		if (purchaseInfo != null)
		{
			if (purchaseInfo.BridgeTransId == null || purchaseInfo.BridgeTransId.Length == 0)
			{
				DebugLog("Resume Purchase BridgeTransId error");
				bResumeFaild = true;
				this.ConsumeFinish(true);
			}
			else
			{
				bResumeFaild = false;
				StartCoroutine(ResumeWait(purchaInfo: purchaseInfo));
			}
		}
		else
		{
			DebugLog("Resume Purchase temp.file error");
			bResumeFaild = true;
			this.ConsumeFinish(true);
		}
	}

	/// <summary>
	/// Looks up the display name of the saved product in the current list (the last match wins, and
	/// the name stays empty if the list was never fetched), shows the resume message, waits 1.5
	/// seconds, then continues.
	/// </summary>
	IEnumerator ResumeWait(PurchaseInfo purchaInfo)
	{
		string itemName = string.Empty;
		CProductList[] pList = GetProductList();
		if( pList != null )
		{
			for( int i=0; i<pList.Length; i++ )
			{
				if( string.Compare( pList[i].ProductId, purchaInfo.ProductID ) == 0 )
				{
					itemName = pList[i].Name;
				}
			}
		}
		AbstractManager<SystemMessageManager>.GetInstance().ShowSystemMessage( "buy_resumption", 0, delegate(int x){return;}, itemName );
		yield return new WaitForSeconds(1.5f);
		
		StartResume( purchaInfo );
	}

	/// <summary>
	/// Picks the re-entry step from the saved flags: added and consumed only needs finishing, added
	/// needs consume, an OrderID means the store purchase finished and charge-end must be sent, and
	/// otherwise the store state is unknown and must be checked.
	/// </summary>
	void StartResume( PurchaseInfo purchaInfo )
	{
		m_phase = Phase.RequestResume;
		DebugLog("start ResumePurchase()");

		DebugLog("ResumePurchase ProductId     : " + purchaInfo.ProductID);
		DebugLog("ResumePurchase BridgeTransID : " + purchaInfo.BridgeTransId);
		tmpBridgeTransId										= purchaInfo.BridgeTransId;
		PurchaseManager.GetInstance().OnFinishedPurchaseEvent	= this.OnFinishedPurchase;
		PurchaseManager.GetInstance().OnFinishedQueryInvenryEvent	= null;
		PurchaseManager.GetInstance().OnFinishedConsumeEvent	= this.ConsumeFinish;

		if (purchaInfo.IsAdded == true && purchaInfo.Consumed == true)
		{
			this.ConsumeFinish(true);
		}
		else if (purchaInfo.IsAdded == true)
		{
			// Passing null skips the stone update in SucceedProcessSuccess and goes straight to
			// the consume logic.
			this.SucceedProcessSuccess(null);
		}
		else if (string.IsNullOrEmpty(purchaInfo.OrderID) == false)
		{
			this.OnFinishedPurchase(PurchaseManager.PurchaseResult.Success, purchaInfo);
		}
		else
		{
			if (Application.platform != RuntimePlatform.Android)
			{
				this.PrecedeProcessSuccess(null);
			}
			else
			{
				// On Android the store inventory decides whether the purchase went through;
				// GetPurchaseList4 handles the answer.
				PurchaseManager.GetInstance().OnFinishedQueryInvenryEvent	= GetPurchaseList4;

				string productId											= purchaInfo.ProductID;
				PurchaseManager.GetInstance().GetPurchasedItemList(productId);
			}
		}
	}

	/// <summary>
	/// Uses the first SKU whose ProductID matches the saved record; a match is handled as a
	/// finished store purchase, and no match goes back to starting the store purchase with the
	/// saved record.
	/// </summary>
	void	GetPurchaseList4(List<PurchaseInfo> skus)
	{
		PurchaseManager.GetInstance().OnFinishedQueryInvenryEvent = null;

		DebugLog("GetPurchaseList4() : ");

		if (skus != null && skus.Count != 0)
		{
			DebugLog("GetPurchaseList4() skus.Count : " + skus.Count);

			int					index			= -1;
			for (int i = 0; i < skus.Count; ++i)
			{
				string productId				= purchaseInfo.ProductID;
				if (string.Compare(productId, skus[ i ].ProductID) == 0)
				{
					index						= i;
					break;
				}
			}

			if (index != -1)
			{
				DebugLog("GetPurchaseList4() match product id at : " + index.ToString());

				PurchaseInfo info				= skus[ index ];
				this.OnFinishedPurchase(PurchaseManager.PurchaseResult.Success, info);
			}
			else
			{
				this.PrecedeProcessSuccess(null);
			}
		}
		else
		{
			this.PrecedeProcessSuccess(null);
		}
	}

	/// <summary>
	/// Keeps the first returned SKU as the record, resets both progress flags, saves it, and then
	/// starts charge-begin whether or not SKUs were found.
	/// </summary>
	void	GetPurchaseList(List<PurchaseInfo> skus)
	{
		m_phase = Phase.GetPurchaseList;
		if (skus != null && skus.Count != 0)
		{
			purchaseInfo			= skus[ 0 ];
			purchaseInfo.Consumed	= false;
			purchaseInfo.IsAdded	= false;
			SavePurchaseTempFile(purchaseInfo);

			PrecedeProcessRetry();
		}
		else
		{
			PrecedeProcessRetry();
		}
	}

	/// [ Purchase flow  Precede process ]
	void	PrecedeProcessRetry()
	{
		// Binds the purchase and consume callbacks before the server call, so the store events
		// raised after charge-begin reach this flow.
		m_phase = Phase.PrecedeProcessStart;
		DebugLog("call DepositChargeBegin() : " + requestProductId);

		PurchaseManager.GetInstance().OnFinishedPurchaseEvent			= this.OnFinishedPurchase;
		PurchaseManager.GetInstance().OnFinishedQueryInvenryEvent		= null;
		PurchaseManager.GetInstance().OnFinishedConsumeEvent			= this.ConsumeFinish;

		DepositChargeBeginPost post = new DepositChargeBeginPost();
		post.SetProductId(requestProductId);

		AbstractManager<APIManager>.GetInstance().DepositChargeBegin(
			new HandlerDepositChargeBeginReceive(this.PrecedeProcessSuccess)
			, new HandlerINT(this.PrecedeProcessFaild)
			, post);
	}

	/// <summary>
	/// A record already in memory (resume path) is reused with its own BridgeTransId. Otherwise a
	/// new one is built from the server reply, and receive must then be non-null. The record is
	/// saved before the store purchase, so an interruption leaves a file to resume from.
	/// </summary>
	void	PrecedeProcessSuccess(DepositChargeBeginReceived receive)
	{
		m_phase			= Phase.PrecedeProcessSuccess;
		DebugLog("PrecedeProcessSuccess");

		PurchaseInfo info;

		if(purchaseInfo != null) // No BridgeTransID  when restore
		{
			purchaseInfo.Token	= this.requestProductToken;

			info				= purchaseInfo; // BridgeTransID nasi payload revised
		}
		else
		{

			info					= new PurchaseInfo();
			info.ProductID			= requestProductId;
			info.BridgeTransId		= receive.BridgeTransId;
			info.OrderID			= null;
			info.Receipt			= null;
			info.Signature			= null;
			info.Token				= null;

			// A null id from the server is replaced by a fixed string, so the saved record always
			// has a non-empty BridgeTransId and RequestResume does not reject it.
			if (info.BridgeTransId == null)
			{
				info.BridgeTransId = "BridgeTransIdDummy";
			}

			purchaseInfo			= info;
			SavePurchaseTempFile(info);
		}

		this.tmpBridgeTransId = info.BridgeTransId;

		m_phase					= Phase.PurchaseStart;
		DebugLog("call Purchase() : " + info.ProductID);

		// Editor
		if (Application.platform != RuntimePlatform.Android)
		{
			// Off Android the ProductID is copied into OrderID, Receipt and Signature, and success
			// is reported straight away, so the charge-end step gets non-null values.
			info.OrderID		= info.ProductID;
			info.Receipt		= info.ProductID;
			info.Signature		= info.ProductID;
			info.BridgeTransId	= null;
			this.OnFinishedPurchase(PurchaseManager.PurchaseResult.Success, info);
		}
		else
		{
			// Purchase
			PurchaseManager.GetInstance().SetDeveloperPayload(info.ProductID + ".payload");
		}

		// PurchaseManager.Purchase runs here on every platform, after the platform branch above.
		string productId			= info.ProductID;
		PurchaseManager.GetInstance().Purchase(productId);
	}

	/// <summary>
	/// Server codes 78, 79 and 25 map to specific precede results and all others to NetworkError;
	/// the listener is told the purchase failed.
	/// </summary>
	void	PrecedeProcessFaild(int error)
	{
		m_phase = Phase.PrecedeProcessError;
		DebugLog("PrecedeProcessError : " + error.ToString());

		switch (error)
		{
			case 78:
				m_resultCode			= ResultCode.PurchaseRequestPrecede_AmountOverError;
				break;
			
			case 79:
				m_resultCode			= ResultCode.PurchaseRequestPrecede_MaxOverError;
				break;
			
			case 25:
				m_resultCode			= ResultCode.PurchaseRequestPrecede_FaildError;
				break;
			
			default:
				m_resultCode			= ResultCode.PurchaseRequestPrecede_NetworkError;
				break;
		}

		m_bBusy							= false;

		if (OnFinishedPurcahseEvent != null)
		{
			this.OnFinishedPurcahseEvent(false);
		}
	}

	/// [ Purchase flow  Purchase ]
	// Purchase end

	void	OnFinishedPurchase(PurchaseManager.PurchaseResult result, PurchaseInfo info)
	{
		// On success, the token and the saved bridge id are attached to the store's info, which is
		// saved and becomes the current record before charge-end. tmpBridgeTransId is cleared so
		// it cannot leak into a later purchase.
		DebugLog("OnFinished Purcahse:" + result);

		m_phase = Phase.PurchaseFinish;

		if (result == PurchaseManager.PurchaseResult.Success)
		{
			DebugLog("info.OrderID:" + info.OrderID);
			DebugLog("info.ProductID:" + info.ProductID);

			info.Token	= this.requestProductToken;
			info.BridgeTransId	= this.tmpBridgeTransId;
			this.tmpBridgeTransId = null;

			SavePurchaseTempFile(info);
			purchaseInfo = info;

			SucceedProcessExec();
		}
		else
		{
			m_phase = Phase.PurchaseFaild;

			switch (result)
			{
			// An item already owned is treated as an unfinished purchase. bResume is cleared
			// first, so completion goes through the non-resume branch of ConsumeFinish.
			case PurchaseManager.PurchaseResult.ItemAlreadyOwned:
				bResume = false;
				RequestResume();
				return;

			case PurchaseManager.PurchaseResult.Cancel:
				m_resultCode = ResultCode.PurchaseRequestPurchase_CancelError;
				break;

			case PurchaseManager.PurchaseResult.Failed:
				m_resultCode = ResultCode.PurchaseRequestPurchase_FaildError;
				break;

			case PurchaseManager.PurchaseResult.RestoreFailed:
				m_resultCode = ResultCode.PurchaseRequestPurchase_RestoreFailed;
				break;

			default:
				m_resultCode = ResultCode.PurchaseRequestPurchase_NetworkError;
				break;
		}

			// Other store results cancel the server charge by bridge id. The cancel outcome is
			// only logged, and the record is deleted, the store finalized and the listener told
			// false without waiting for it.
			DepositChargeCancelPost post = new DepositChargeCancelPost();
			post.SetBridgeTransId(this.tmpBridgeTransId);
			DebugLog("call DepositChargeCancel() : " + post.PostData[ "bridge_trans_id" ]);
			AbstractManager<APIManager>.GetInstance().DepositChargeCancel(
				new HandlerDepositChargeCancelReceive(delegate(DepositChargeCancelReceived receive)
			{
				DebugLog("DepositChargeCancel() Success  " + receive.ToString());
			}
			),
			new HandlerINT(delegate(int error)
			{
				{
					DebugLog("DepositChargeCancel() Error : " + error.ToString());
				}
			}),
			post);

			this.tmpBridgeTransId = null;
			DeletePurchaseTempFile();

			PurchaseManager.GetInstance().OnFinishedQueryInvenryEvent = null;
			PurchaseManager.GetInstance().FinalizePurchaseManager();

			requestProductId										= null;
			m_bBusy													= false;

			if (OnFinishedPurcahseEvent != null)
			{
				this.OnFinishedPurcahseEvent(false);
			}
		}
	}

	/// [ Purchase flow  Confirm purchase results ]
	void	SucceedProcessExec()
	{
		// Receipt is encoded as ASCII bytes and then Base64, e.g. "abc" becomes "YWJj"; a null
		// Receipt makes GetBytes throw, so the record must carry one.
		m_phase = Phase.SucceedProcessStart;
		DepositChargeEndPost post = new DepositChargeEndPost();
		DebugLog("purchaseInfo : " + purchaseInfo.Receipt);
		post.SetBridgeTransId(purchaseInfo.BridgeTransId);
		post.SetProductId(purchaseInfo.ProductID);
		post.SetInappPurchaseData(System.Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(purchaseInfo.Receipt)));
		post.SetInappDataSignature(purchaseInfo.Signature);
		post.SetReceiptdata("");
		post.SetTransactionid("");
		DebugLog("product_id : " + post.PostData[ "product_id" ]);
		DebugLog("bridge_trans_id : " + post.PostData[ "bridge_trans_id" ]);
		DebugLog("inapp_purchase_data : " + post.PostData[ "inapp_purchase_data" ]);
		DebugLog("inapp_data_signature : " + post.PostData[ "inapp_data_signature" ]);
		DebugLog("call DepositChargeEnd() : " + purchaseInfo.BridgeTransId);

		AbstractManager<APIManager>.GetInstance().DepositChargeEnd(
			new HandlerDepositChargeEndReceive(this.SucceedProcessSuccess)
			, new HandlerINT(this.SucceedProcessFaild)
			, post);
	}

	/// <summary>
	/// A server reply updates the paid and free stone counts and refreshes the home status view if
	/// one is registered. IsAdded is then set and saved before consuming, so an interruption here
	/// resumes at consume and does not send charge-end again.
	/// </summary>
	void	SucceedProcessSuccess(DepositChargeEndReceived receive)
	{
		m_phase = Phase.SucceedProcessSuccess;
		
		if (receive != null)
		{
			DebugLog("SucceedProcessSuccess  HasPaid: " + receive.HasPaidJewel.ToString() + ", HasFree: " + receive.HasFreeJewel.ToString());
			CUserStone userStone = new CUserStone(receive.HasPaidJewel, receive.HasFreeJewel);
			AbstractManager<PlayerInfoManager>.GetInstance().InitializeStone(userStone);
			
			if( AbstractManager<HomeInnerScreenManager>.GetInstance() != null )
			{
				if( AbstractManager<HomeInnerScreenManager>.GetInstance().PlayerStatusViewUpdate != null )
				{
					AbstractManager<HomeInnerScreenManager>.GetInstance().PlayerStatusViewUpdate( delegate() { return; } );
				}
			}
		}

		purchaseInfo.IsAdded = true;

		if (purchaseInfo.Consumed == true)
		{
			this.ConsumeFinish(true);
		}
		else
		{
			SavePurchaseTempFile(purchaseInfo);

			// Editor
			if (Application.platform != RuntimePlatform.Android)
			{
				this.ConsumeFinish(true);
			}
			else
			{
				// On resume the inventory is queried and GetPurchaseList3 consumes the first
				// returned SKU; otherwise the requested product is consumed directly.
				if (bResume == true)
				{
					DebugLog("resume GetPurchaseList");
					// At resume, we can execute related items consumption by acquiring all item information
					PurchaseManager.GetInstance().OnFinishedQueryInvenryEvent	= this.GetPurchaseList3;

					string productId											= purchaseInfo.ProductID;
					PurchaseManager.GetInstance().GetPurchasedItemList(productId);
				}
				else
				{
					DebugLog("call Consume() : " + purchaseInfo.ProductID);
					PurchaseManager.GetInstance().Consume(purchaseInfo.ProductID, this.ConsumeFinish);
				}
			}
		} 
	}

	/// <summary>
	/// Code 25 maps to Succeed_FaildError. Code -66666 sets NetworkError but still consumes: off
	/// Android it returns through ConsumeFinish(true), which replaces the result with Success, and
	/// on Android the consume callback, if it runs, replaces the result set below.
	/// </summary>
	void	SucceedProcessFaild(int error)
	{
		m_phase = Phase.SucceedProcessError;
		DebugLog("SucceedProcessError : " + error.ToString());

		switch (error)
		{
			case 25:
				m_resultCode						= ResultCode.PurchaseRequestSucceed_FaildError;
				break;
			
			case -66666:
				m_resultCode						= ResultCode.PurchaseRequestSucceed_NetworkError;

				DebugLog("force consume 2  until DepositChargeEnd() bug fix");
				// Editor
				if (Application.platform != RuntimePlatform.Android)
				{
					this.ConsumeFinish(true);
					return;
				}
				else
				{
					PurchaseManager.GetInstance().Consume(purchaseInfo.ProductID, this.ConsumeFinish);
				}
				break;
			
			default:
				m_resultCode						= ResultCode.PurchaseRequestSucceed_NetworkError;
				break;
		}

		PurchaseManager.GetInstance().OnFinishedQueryInvenryEvent	= null;
		PurchaseManager.GetInstance().FinalizePurchaseManager();

		m_bBusy = false;

		if (OnFinishedPurcahseEvent != null)
		{
			this.OnFinishedPurcahseEvent(false);
		}
	}

	/// [ Purchase flow  Consumption items ]
	void	GetPurchaseList3(List<PurchaseInfo> skus)
	{
		PurchaseManager.GetInstance().OnFinishedQueryInvenryEvent = null;

		if (skus != null && skus.Count != 0)
		{
			DebugLog("call Consume() : " + skus[ 0 ].ProductID);
			PurchaseManager.GetInstance().Consume(skus[ 0 ].ProductID, this.ConsumeFinish);
		}
		else
		{
		}
	}

	/// <summary>
	/// On success the saved record is deleted and one of three completion branches runs; on failure
	/// the record is kept, so the next Request resumes from it, and the job ends with
	/// PurchaseRequestConcume_FaildError.
	/// </summary>
	void	ConsumeFinish(bool success)
	{
		m_phase = Phase.ConsumeFinish;

		if (success)
		{
			DeletePurchaseTempFile();
			tmpBridgeTransId												= null;
			if (bResume)
			{
				AbstractManager<SimpleWindowManager>.GetInstance().SimpleWindowClose();
				bResume = false;
				
				if (bResumeFaild)
				{
					// After an unusable saved record, a requested product is bought fresh;
					// clearing purchaseInfo makes PrecedeProcessSuccess build a new record from
					// the charge-begin reply.
					if (requestProductId != null)
					{
						purchaseInfo = null;
						PrecedeProcessRetry();
					}
					else
					{
						m_phase													= Phase.Done;
						m_resultCode											= ResultCode.PurchaseRequest_Success;
						m_bBusy													= false;
						// Get the information of the project being planned this adbrix accounting processing
						AbstractManager<AdvertisementSDKManager>.GetInstance().AccountingFinishReport( purchaseInfo.ProductID ); 
						purchaseInfo											= null;
					}
				}
				else
				{
					m_phase														= Phase.Done;
					m_resultCode												= ResultCode.PurchaseRequest_Success;
					m_bBusy														= false;
					// Get the information of the project being planned this adbrix accounting processing
					AbstractManager<AdvertisementSDKManager>.GetInstance().AccountingFinishReport( purchaseInfo.ProductID ); 
					purchaseInfo												= null;
				}
			}
			else
			{
				// The non-resume path also finalizes the store and forgets the requested product
				// before reporting Success and sending the finish report with the product id.
				PurchaseManager.GetInstance().OnFinishedQueryInvenryEvent	= null;
				PurchaseManager.GetInstance().FinalizePurchaseManager();

				requestProductId											= null;
				m_phase														= Phase.Done;
				m_resultCode												= ResultCode.PurchaseRequest_Success;
				m_bBusy														= false;
				// Get the information of the project being planned this adbrix accounting processing
				AbstractManager<AdvertisementSDKManager>.GetInstance().AccountingFinishReport( purchaseInfo.ProductID ); 
				purchaseInfo												= null;
			}
		}
		else
		{
			if (bResume)
			{
			}

			PurchaseManager.GetInstance().OnFinishedQueryInvenryEvent		= null;
			PurchaseManager.GetInstance().FinalizePurchaseManager();

			m_phase															= Phase.Done;
			m_resultCode													= ResultCode.PurchaseRequestConcume_FaildError;
			m_bBusy															= false;
		}
	}

	/// [ Purchase flow  Other: purchase interrupted flow ]
	// Priority result is because it is saved here

	void	SavePurchaseTempFile(PurchaseInfo info)
	{
		DebugLog("SavePurchaseTempFile()");
		// Overwrites the single record file each time, so only the latest step of one purchase is
		// ever kept.
		SerializeHelper.n_Save<PurchaseInfo>(info, "purchased.xml");
	}

	void	LoadPurchaseTempFile(out PurchaseInfo info)
	{
		DebugLog("LoadPurchaseTempFile()");
		SerializeHelper.n_Load<PurchaseInfo>(out info, "purchased.xml");
	}

	/// <summary>
	/// Public so callers can check for a pending purchase; Request uses it to choose between resume
	/// and a new purchase.
	/// </summary>
	public bool  IsPurchaseTempFileExist()
	{
		bool        result      = false;

		result                  = FileManager.Exists("purchased.xml");
		return result;
	}

	void	DeletePurchaseTempFile()
	{
		DebugLog("DeletePurchaseTempFile()");
		// Called on successful consume and on store purchase failure; a consume failure leaves the
		// file in place.
		FileManager.Delete("purchased.xml");

	}
}
