using UnityEngine;
using TMPro;
using UnityEngine.UI;

/// <summary>
/// Sits outside the ALVIMEX.Game namespace, but the mediator still refers to it by name.
/// </summary>
public class CashierView : strange.extensions.mediation.impl.View
{
    public Animator animator;
}
