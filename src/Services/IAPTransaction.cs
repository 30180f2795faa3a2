using System;
using UnityEngine;

public class IAPTransactionEventArgs : EventArgs {
    public string productId;
}

/// <summary>
/// Tells the game when an in-app purchase runs: the store calls Begin before it asks for payment
/// and End when the purchase is over, paid or not.
/// </summary>
public class IAPTransaction : MonoBehaviour {

    public event EventHandler<IAPTransactionEventArgs> onPurchasing = (a, b) => { };
    public event EventHandler<EventArgs> onPurchasingEnd = (a, b) => { };

    public void Begin(string productId) {
        var args = new IAPTransactionEventArgs();
        args.productId = productId;
        onPurchasing(this, args);
    }

    public void End() {
        onPurchasingEnd(this, EventArgs.Empty);
    }
}
