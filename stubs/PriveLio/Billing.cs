// Stand-in for the PriveLio billing SDK (UncleBill, UncleBillContext, StoreService). Every
// request goes to UncleBill.Store, whose default answers "not paid" to every purchase and
// restores nothing. The property's setter is internal and only the test assembly ("Tests") sees
// internals, so only test code can put a paying store in its place.
using System;
using System.Runtime.CompilerServices;
using PriveLio;
using PriveLio.Store;
using UnityEngine;

[assembly: InternalsVisibleTo("Tests")]

namespace PriveLio.Store
{
	/// <summary>A store that takes payments.</summary>
	public interface IPurchaseStore
	{
		/// <summary>Asks the player to pay for a product; onResult(true) when paid.</summary>
		void Purchase(string productId, bool consumable, Action<bool> onResult);

		/// <summary>Gives the ids of the non-consumable products the player already owns.</summary>
		void RestoreAllTransactions(Action<string[]> onResult);
	}

	/// <summary>The store of this build: nothing is ever paid.</summary>
	public sealed class UnpaidStore : IPurchaseStore
	{
		public void Purchase(string productId, bool consumable, Action<bool> onResult)
		{
			onResult(false);
		}

		public void RestoreAllTransactions(Action<string[]> onResult)
		{
			onResult(new string[0]);
		}
	}

	public static class UncleBill
	{
		internal const string RichKey = "PriveLio.UncleBill.IsRich";

		static IPurchaseStore store = new UnpaidStore();

		/// <summary>The store purchases go to; unpaid by default. Only tests may replace it
		/// (null puts the unpaid store back).</summary>
		public static IPurchaseStore Store
		{
			get { return store; }
			internal set { store = value ?? new UnpaidStore(); }
		}

		/// <summary>Buys a product; callback(true) when the store says it was paid.</summary>
		public static void AskForBuy(string productId, bool consumable, Action<bool> callback)
		{
			store.Purchase(productId, consumable, paid =>
			{
				Debug.Log("[Billing] " + productId + (consumable ? " (consumable)" : "") + ": " + (paid ? "paid" : "not paid"));
				if (paid)
				{
					PlayerPrefs.SetInt(RichKey, 1);
					PlayerPrefs.Save();
				}
				if (callback != null) callback(paid);
			});
		}
	}
}

namespace PriveLio
{
	/// <summary>The billing state the game reads.</summary>
	public class UncleBillContext
	{
		/// <summary>True once the player has paid for anything.</summary>
		public bool IsRich
		{
			get { return PlayerPrefs.GetInt(UncleBill.RichKey, 0) == 1; }
		}
	}
}

public static class StoreService
{
	/// <summary>
	/// Asks the store for the products already owned and puts each one missing from the wallet
	/// back in it, under the last part of its id (".iap.adfree" gives "adfree"). callback(true)
	/// when anything was restored.
	/// </summary>
	public static void ProcessRestoreAllPurchases(Action<bool> callback)
	{
		UncleBill.Store.RestoreAllTransactions(ids =>
		{
			ids = ids ?? new string[0];
			foreach (string id in ids)
			{
				string item = id.Substring(id.LastIndexOf('.') + 1);
				if (Wallet.GetItemCount(item) == 0) Wallet.Gain(item, 1, null);
			}
			if (ids.Length > 0)
			{
				PlayerPrefs.SetInt(UncleBill.RichKey, 1);
				Wallet.Save();
			}
			Debug.Log("[Billing] restore: " + (ids.Length > 0 ? string.Join(", ", ids) : "nothing"));
			if (callback != null) callback(ids.Length > 0);
		});
	}
}
