/*
 * A Unity IAP signal passing the failed Product and its PurchaseFailureReason.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using strange.extensions.signal.impl;

namespace ALVIMEX
{
    public class PurchaseFailed: Signal<Product, PurchaseFailureReason> {}
}
