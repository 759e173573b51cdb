/*
 * Declares a StrangeIoC signal type whose listeners take no arguments.
 */
using UnityEngine;
using strange.extensions.signal.impl;

namespace ALVIMEX
{
    public class PurchaseRestoreSuccess: Signal {}
}
