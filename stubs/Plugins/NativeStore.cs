// Stand-in for the native store (a billing host) that internalStoreKit hands its requests to. It
// records each request and answers unpaid, as the store does when the buyer cancels: Buy_Cancel or
// RebornBuyCancle to the StoreKit object on the next frame. Only a test's own call to Pay makes it
// send the payment instead: the purchase's product JSON, or the top-up's coin count.
using System;
using UnityEngine;

public static class NativeStore
{
	private const string Receiver = "StoreKit";
	private static int orders;
	private static int rebornCoins;

	public static string PendingProduct { get; private set; }

	public static void Buy(string productId)
	{
		Host.Record("Store", "buy " + productId);
		PendingProduct = productId;
		Host.NextFrame(() => Answer("Buy_Cancel", ""));
	}

	public static void RebornBuy(int coinNum, int needCoins)
	{
		Host.Record("Store", "top-up of " + coinNum + " coins for " + needCoins + " short");
		PendingProduct = "reborn";
		rebornCoins = coinNum;
		Host.NextFrame(() => Answer("RebornBuyCancle", ""));
	}

	public static void Pay()
	{
		if (PendingProduct == "reborn")
			Answer("RebornBuyCallBack", rebornCoins.ToString());
		else
			Answer("BuyComplete_CallBack", "{\"BaseKey\":\"" + Guid.NewGuid().ToString("N") + "\",\"OrderId\":\"" + ++orders + "\",\"productID\":\"" + PendingProduct + "\"}");
	}

	private static void Answer(string method, string arg)
	{
		if (PendingProduct == null)
			return;
		PendingProduct = null;
		Host.Record("Store", method + " " + arg);
		GameObject receiver = GameObject.Find(Receiver);
		if (receiver != null)
			receiver.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
	}
}
