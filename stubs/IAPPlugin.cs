// Stand-in for the in-app purchase plug-in. The store here answers unpaid: no purchase succeeds,
// so the success event is never raised.
using System;

public static class IAPPlugin
{
#pragma warning disable CS0067
    public static event Action<string> onPurchaseSuccessfullEvent;
#pragma warning restore CS0067
}
