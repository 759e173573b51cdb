/*
 * A Unity IAP signal passing the PurchaseEventArgs of a completed purchase.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using strange.extensions.signal.impl;

namespace ALVIMEX
{
    public class PurchaseSuccessfull: Signal<PurchaseEventArgs> {}
}
