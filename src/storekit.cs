/*
 * Builds product ids and hands purchases to NativeStore. Product, AuthNumber and BuySuccess only
 * hold fields.
 */
using System.Security.Cryptography;
using UnityEngine;

public static class internalStoreKit
{
	private static string productIdPrefix_;

	// Needs to be called before Buy
	public static void Install(string productIdPrefix)
	{
		productIdPrefix_ = productIdPrefix;
	}
	
	public static void Buy(string productName)
	{
		// With prefix "p" and name "coins" the id is "p.coins". Before Install the prefix is null,
		// and concatenation treats null as empty, giving ".coins".
		NativeStore.Buy(productIdPrefix_ + "." + productName);
	}
	
	public static void RebornBuy(int coinNum, int needCoins)
	{
		NativeStore.RebornBuy(coinNum, needCoins);
	}
}

public class Product
{
		public string BaseKey;
	
		public string OrderId;
	
		public string productID;
}
public class AuthNumber
{
	public bool status;
	
	public string authNumber;
}
public class BuySuccess
{
	public string status;
}
