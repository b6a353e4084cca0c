// Stand-in for the store's billing service (not rebuilt): it holds no products unless a test's
// own call adds them, and answers a product query with what it holds.
using System;
using System.Collections.Generic;

public class BillingProduct
{
	public string title;
	public string price;
}

public static class Billing
{
	static List<BillingProduct> products = new List<BillingProduct>();

	/// <summary>For tests alone.</summary>
	public static void addProduct(BillingProduct product) { products.Add(product); }

	public static void queryProducts(Action<List<BillingProduct>> callback)
	{
		Console.WriteLine("Billing: " + products.Count + " products");
		callback(new List<BillingProduct>(products));
	}
}
