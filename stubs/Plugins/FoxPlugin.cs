// Stand-in for the ad-measurement SDK: records each call it is sent (as "name(arg, ...)") and sends nothing.
using System.Collections.Generic;

public static class FoxPlugin
{
	public static readonly List<string> Sent = new List<string>();

	static void Record(string name, params object[] args) { Sent.Add(name + "(" + string.Join(", ", args) + ")"); }

	public static void sendConversion(string url) { Record("sendConversion", url); }
	public static void sendStartSession() { Record("sendStartSession"); }
	public static void sendLtv(int id, string userId) { Record("sendLtv", id, userId); }
	public static void addParameter(string key, string value) { Record("addParameter", key, value); }
	public static void sendEventPurchase(string eventName, string action, string label, string orderId, string sku,
		string itemName, int price, int quantity, string currency)
	{
		Record("sendEventPurchase", eventName, action, label, orderId, sku, itemName, price, quantity, currency);
	}
}
