// Stand-in for the app store's billing service, which can't be had here. It always answers unpaid.
using System;

public static class Billing
{
	/// <summary>Asks the store to sell _productId; the answer comes back through _done (true = paid).</summary>
	public static Action<string, Action<bool>> Purchase = (_productId, _done) => _done(false);
}
