// Stand-in for the Android native plug-in: in-app billing. It connects and lists the added products but answers unpaid.
using System;
using System.Collections.Generic;
using SA.Common.Pattern;

public class GoogleProductTemplate
{
	public string SKU;
	public string Title;
	public string LocalizedPrice;
}

public class GooglePurchaseTemplate
{
	public string SKU;
}

public class BillingResult
{
	public const int OK = 0;
	public const int UNPAID = 1;
	public const int NOT_OWNED = 8;

	public int Response;
	public string Message;
	public GooglePurchaseTemplate Purchase;

	public BillingResult(int response, string message, string sku)
	{
		Response = response;
		Message = message;
		Purchase = new GooglePurchaseTemplate();
		Purchase.SKU = sku;
	}

	public bool IsSuccess { get { return Response == OK; } }
}

public class AndroidInventory
{
	public List<GoogleProductTemplate> Products = new List<GoogleProductTemplate>();
	// SKUs owned; only SetPaidForTest puts one here.
	internal HashSet<string> owned = new HashSet<string>();

	public bool IsProductPurchased(string sku)
	{
		return owned.Contains(sku);
	}
}

public class AndroidInAppPurchaseManager : Singleton<AndroidInAppPurchaseManager>
{
	public static event Action<BillingResult> ActionProductPurchased;
	public static event Action<BillingResult> ActionProductConsumed;
	public static event Action<BillingResult> ActionBillingSetupFinished;
	public static event Action<BillingResult> ActionRetrieveProducsFinished;

	public AndroidInventory Inventory = new AndroidInventory();

	public static AndroidInAppPurchaseManager Client { get { return Instance; } }

	public void AddProduct(string sku)
	{
		GoogleProductTemplate p = new GoogleProductTemplate();
		p.SKU = sku;
		p.Title = sku;
		Inventory.Products.Add(p);
	}

	public void Connect()
	{
		Later(() => Raise(ActionBillingSetupFinished, new BillingResult(BillingResult.OK, "Setup successful", null)));
	}

	public void RetrieveProducDetails()
	{
		Later(() => Raise(ActionRetrieveProducsFinished, new BillingResult(BillingResult.OK, "Inventory refresh done", null)));
	}

	// No payment can be made here: only a SKU that a test marked paid is bought.
	public void Purchase(string sku)
	{
		BillingResult r = Inventory.IsProductPurchased(sku) ? new BillingResult(BillingResult.OK, "Purchased", sku) : new BillingResult(BillingResult.UNPAID, "unpaid: no payment can be made here", sku);
		Later(() => Raise(ActionProductPurchased, r));
	}

	public void Consume(string sku)
	{
		BillingResult r = Inventory.owned.Remove(sku) ? new BillingResult(BillingResult.OK, "Consumed", sku) : new BillingResult(BillingResult.NOT_OWNED, "not owned", sku);
		Later(() => Raise(ActionProductConsumed, r));
	}

	// For tests only: the SKU counts as paid for, so it is owned and its next purchase succeeds.
	public void SetPaidForTest(string sku)
	{
		Inventory.owned.Add(sku);
	}

	static void Raise(Action<BillingResult> e, BillingResult r)
	{
		if (e != null)
			e(r);
	}
}
