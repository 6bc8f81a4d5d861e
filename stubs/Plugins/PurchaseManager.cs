// Stand-in for the billing service's plug-in that PurchaseConnectionManager drives. It answers unpaid:
// the store is reachable, but nothing is owned and every purchase fails. Only a test's own call to
// SetPaid lets a product's purchase succeed (it is then owned until consumed).
using System;
using System.Collections.Generic;
using UnityEngine;

public class PurchaseInfo
{
	public string ProductID, BridgeTransId, OrderID, Receipt, Token, Signature;
	public bool IsAdded, Consumed;
}

public class PurchaseManager : MonoBehaviour
{
	public enum PurchaseResult { Success, Cancel, Failed, RestoreFailed, ItemAlreadyOwned }

	public Action<PurchaseResult, PurchaseInfo> OnFinishedPurchaseEvent;
	public Action<List<PurchaseInfo>> OnFinishedQueryInvenryEvent;
	public Action<bool> OnFinishedConsumeEvent;
	public string DeveloperPayload;

	static PurchaseManager instance;
	static readonly HashSet<string> paid = new HashSet<string>();
	static readonly List<PurchaseInfo> owned = new List<PurchaseInfo>();

	/// <summary>For tests only: lets the next purchases of productId succeed.</summary>
	public static void SetPaid(string productId) { paid.Add(productId); }

	public static PurchaseManager GetInstance()
	{
		if (instance == null) instance = FindObjectOfType(typeof(PurchaseManager)) as PurchaseManager;
		return instance;
	}

	void Awake() { instance = this; }
	void OnDestroy() { if (instance == this) instance = null; }

	public void Initialize(Action<bool> callback) { callback(true); }
	public void FinalizePurchaseManager() { }
	public void SetDeveloperPayload(string payload) { DeveloperPayload = payload; }

	public void GetPurchasedItemList(string productId)
	{
		if (OnFinishedQueryInvenryEvent != null) OnFinishedQueryInvenryEvent(owned.FindAll(p => p.ProductID == productId));
	}

	public void Purchase(string productId)
	{
		PurchaseInfo info = new PurchaseInfo { ProductID = productId };
		bool ok = paid.Contains(productId);
		if (ok)
		{
			info.OrderID = Guid.NewGuid().ToString("N");
			info.Receipt = productId + ":" + info.OrderID;
			info.Signature = DeveloperPayload;
			owned.Add(info);
		}
		if (OnFinishedPurchaseEvent != null) OnFinishedPurchaseEvent(ok ? PurchaseResult.Success : PurchaseResult.Failed, info);
	}

	public void Consume(string productId, Action<bool> callback)
	{
		PurchaseInfo item = owned.Find(p => p.ProductID == productId);
		if (item != null) owned.Remove(item);
		if (callback != null) callback(item != null);
	}
}
