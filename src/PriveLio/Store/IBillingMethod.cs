/*
 * Contract for a store billing backend whose initialize, purchase and restore results arrive
 * through callbacks rather than return values; implementations are disposable.
 */
using System;

namespace PriveLio.Store
{
	public interface IBillingMethod : IDisposable
	{
		void Initialize(Action<string> callback);

		void Dispose();

		void Purchase(string productIdentifier, bool consumable, Action<string> callback);

		void RestoreAllTransactions(Action<string[]> callback);

		void OpenStore(string storeParam = null, bool reviewPage = false);

        void SearchStore(string keyword);
	}
}
