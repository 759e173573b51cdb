/*
 * Declares a StrangeIoC signal type that dispatches with no arguments.
 */
using UnityEngine;
using strange.extensions.signal.impl;

namespace ALVIMEX
{
    public class PurchaseRestoreFailed: Signal {}
}
