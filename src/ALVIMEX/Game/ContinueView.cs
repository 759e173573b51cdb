/*
 * Holds the continue screen's UI references and turns button callbacks into StrangeIoC signals.
 * Each of the three public click methods dispatches its own Signal, and ContinueMediator
 * subscribes to them. The signals are created when the fields initialise, so they exist before any
 * mediator registers.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace ALVIMEX.Game
{
    public class ContinueView : View
    {
        public Animator continueAnimator;
        public TextMeshProUGUI continuePriceText;
        public TextMeshProUGUI starsText;
        public TextMeshProUGUI scoreText;
        public Button buyContinueButton;
        public Button watchAdButon;

        public Signal cancelButtonClicked = new Signal();
        public Signal watchAdClicked = new Signal();
        public Signal buyContinueClicked = new Signal();

        public Signal onTimeExpired = new Signal();

        public void OnCancleButtonClicked()
        {
            cancelButtonClicked.Dispatch ();
        }

        public void OnWatchAd()
        {
            watchAdClicked.Dispatch ();
        }

        public void OnBuyContinue()
        {
            buyContinueClicked.Dispatch ();
        }
    }
}
