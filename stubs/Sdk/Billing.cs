// Stand-in for the in-app billing SDK (IapItemDb, its store enum Item_Infor_info, and the T store
// namespace). No store is reachable here, so every purchase answers unpaid through the failure
// messages that the plug-in manager re-raises, unless a test gives the store's purchase message in
// PaidPurchase.
public class IapItemDb
{
	private static IapItemDb instance;

	/// <summary>The store's message for a paid purchase: none (null, unpaid) unless a test sets it.</summary>
	public static string PaidPurchase;

	/// <summary>The store this build sells through; 0 (the first store) unless set.</summary>
	public Item_Infor_info iapMarket;

	/// <summary>The product id of the purchase in progress, set by PopPurchaseDialog.</summary>
	public string FormatNode = string.Empty;

	public static IapItemDb Instance()
	{
		if (instance == null)
			instance = new IapItemDb();
		return instance;
	}

	/// <summary>The store's product id of a cash item: without the store's item table, its index.</summary>
	public string ItemId(int index)
	{
		return index.ToString();
	}

	/// <summary>
	/// Buys productId. Store 0 answers on the billing API2 messages, the other stores on the
	/// T store payment messages: unpaid unless a test set PaidPurchase.
	/// </summary>
	public void PopPurchaseDialog(string productId, string payload)
	{
		FormatNode = productId;
		bool firstStore = iapMarket == 0;
		if (PaidPurchase == null)
			PluginCallback.Send(firstStore ? "billingPurchageAPI2Fail" : "tstorePlaymentRequestError", "unpaid");
		else
			PluginCallback.Send(firstStore ? "billingPurchageAPI2Success" : "tstorePlaymentRequestSucces", PaidPurchase);
	}

	/// <summary>Asks the T store which of productId the user owns: nothing was paid, so the answer is empty.</summary>
	public void AuthItem(string productId)
	{
		PluginCallback.Send("tstoreItemAuthInfo", string.Empty);
	}
}

/// <summary>The store types; the game tests the first one against 0.</summary>
public enum Item_Infor_info
{
	Item_Zenvitia = 1,
	Item_new,
	Item_mock,
}

namespace TStore
{
	/// <summary>The game imports this namespace and uses nothing in it.</summary>
	internal static class TStoreNamespace
	{
	}
}
