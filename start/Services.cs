// The stand-in servers the game talks to, started on this machine, and the host names (and the
// fixed test address) that the game's code names mapped to them. SETTINGS_SERVER=down leaves the
// settings server out, as when it cannot be reached.
using System;
using System.IO;
using Servers;
using UnityEngine;

public static class Services
{
	public static PurchaseCheckServer purchaseCheck;
	public static SettingsServer settings;

	public static void Start()
	{
		if (purchaseCheck == null)
			purchaseCheck = new PurchaseCheckServer();
		foreach (string host in new[] { "iap-check.shop.example", "en-iap-check.shop.example", "203.0.113.82" })
			Host.hosts[host] = purchaseCheck.Address;
		if (Environment.GetEnvironmentVariable("SETTINGS_SERVER") == "down")
			return;
		if (settings == null)
			settings = new SettingsServer(Path.Combine(AppContext.BaseDirectory, "Servers", "SettingsRecord.json"));
		Host.hosts["stat.studio.example"] = settings.Address;
	}
}
