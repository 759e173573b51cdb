using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace ALVIMEX.Game
{
    /// <summary>
    /// The HUD's small effects, each a tween on the object it is given.
    /// </summary>
    public static class FXFactory
    {
        private static Color transparent = new Color(1f, 1f, 1f, 0f);

        public static void PointsEffect(Transform target)
        {
            target.DOKill(true);
            target.DOPunchScale(new Vector3(0.3f, 0.3f, 0.3f), 0.3f, 10, 1f);
        }

        /// <summary>
        /// Fades the image out and in until StopBlinkImage.
        /// </summary>
        public static void BlinkImage(Image image)
        {
            StopBlinkImage(image);
            image.DOColor(transparent, 0.3f).SetLoops(-1, LoopType.Yoyo);
        }

        public static void StopBlinkImage(Image image)
        {
            image.DOKill();
            image.color = Color.white;
        }

        public static void ShowCombo(TextMeshProUGUI text)
        {
            PopUp(text.transform, 0.4f);
        }

        public static void GameMessage(TextMeshProUGUI text)
        {
            PopUp(text.transform, 1f);
        }

        /// <summary>
        /// Grows from nothing to full size and shrinks back, each way taking the given time.
        /// </summary>
        private static void PopUp(Transform target, float duration)
        {
            target.DOKill();
            target.localScale = Vector3.zero;
            target.DOScale(Vector3.one, duration).SetLoops(2, LoopType.Yoyo);
        }
    }
}
