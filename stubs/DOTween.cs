// Stand-in for DOTween: tweens that really run on the player loop, through a hidden component, with
// only the calls the game makes.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening {
	public delegate void TweenCallback();

	public enum LoopType { Restart, Yoyo }

	public class Tween {
		internal object target;
		internal float duration, elapsed;
		internal int loops = 1;
		internal LoopType loopType;
		internal bool unscaledTime, begun;
		internal TweenCallback onComplete;
		internal Action begin;
		internal Action<float> apply;

		internal float total => loops < 0 ? float.PositiveInfinity : duration * loops;

		/// <summary>
		/// Shows the tween as it stands at this time; the start value is read the first time.
		/// </summary>
		internal void Seek(float time) {
			if (!begun) {
				begun = true;
				begin?.Invoke();
			}
			int loop = duration > 0 ? (int)(time / duration) : 0;
			if (loops > 0 && loop >= loops)
				loop = loops - 1;
			float t = duration > 0 ? Math.Min(1f, (time - loop * duration) / duration) : 1f;
			apply(loopType == LoopType.Yoyo && loop % 2 == 1 ? 1 - t : t);
		}

		/// <summary>
		/// True once every loop has run; OnComplete has then been called.
		/// </summary>
		internal bool Advance(float deltaTime) {
			elapsed = Math.Min(elapsed + deltaTime, total);
			Seek(elapsed);
			if (elapsed < total)
				return false;
			onComplete?.Invoke();
			return true;
		}
	}

	/// <summary>
	/// Plays the appended tweens one after another.
	/// </summary>
	public class Sequence : Tween {
		List<(float start, Tween tween)> parts = new List<(float, Tween)>();

		internal Sequence() {
			apply = t => {
				foreach (var (start, tween) in parts)
					if (t * duration >= start || tween.begun)
						tween.Seek(Math.Clamp(t * duration - start, 0, tween.total));
			};
		}

		public Sequence Append(Tween tween) {
			DOTween.running.Remove(tween);
			parts.Add((duration, tween));
			duration += tween.total;
			return this;
		}

		public Sequence Play() => this;

		/// <summary>
		/// Goes back to the values the tweens started from and plays again.
		/// </summary>
		public void Restart(bool includeDelay = true) {
			elapsed = 0;
			Seek(0);
			if (!DOTween.running.Contains(this))
				DOTween.running.Add(this);
		}
	}

	public static class DOTween {
		internal static List<Tween> running = new List<Tween>();
		static GameObject updater;

		public static Sequence Sequence() => Add(new Sequence());

		internal static T Add<T>(T tween) where T : Tween {
			if (updater == null || updater.destroyed) {
				running.Clear();
				updater = new GameObject("[DOTween]", typeof(DOTweenComponent)) { keepOnLoad = true };
			}
			running.Add(tween);
			return tween;
		}

		internal static void Update() {
			foreach (Tween tween in running.ToArray())
				if (running.Contains(tween) && tween.Advance(tween.unscaledTime ? Time.unscaledDeltaTime : Time.deltaTime))
					running.Remove(tween);
		}

		/// <summary>
		/// Completing jumps a tween with a set number of loops to its end and calls OnComplete.
		/// </summary>
		internal static int Kill(object target, bool complete) {
			List<Tween> killed = running.FindAll(t => t.target == target);
			foreach (Tween tween in killed) {
				running.Remove(tween);
				if (complete && tween.loops > 0) {
					tween.Seek(tween.total);
					tween.onComplete?.Invoke();
				}
			}
			return killed.Count;
		}
	}

	class DOTweenComponent : MonoBehaviour {
		void Update() => DOTween.Update();
	}

	public static class TweenExtensions {
		public static T SetLoops<T>(this T tween, int loops, LoopType loopType) where T : Tween {
			tween.loops = loops;
			tween.loopType = loopType;
			return tween;
		}

		/// <summary>
		/// True runs the tween on unscaled time, so it plays while the game is paused.
		/// </summary>
		public static T SetUpdate<T>(this T tween, bool isIndependentUpdate) where T : Tween {
			tween.unscaledTime = isIndependentUpdate;
			return tween;
		}

		public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween {
			tween.onComplete = action;
			return tween;
		}

		public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);

		static Tween To(object target, float duration, Action begin, Action<float> apply) =>
			DOTween.Add(new Tween { target = target, duration = duration, begin = begin, apply = apply });

		public static Tween DOMoveY(this Transform target, float endValue, float duration) {
			float from = 0;
			return To(target, duration, () => from = target.position.y, t => {
				Vector3 position = target.position;
				position.y = from + (endValue - from) * t;
				target.position = position;
			});
		}

		public static Tween DOLocalMoveY(this Transform target, float endValue, float duration) {
			float from = 0;
			return To(target, duration, () => from = target.localPosition.y,
				t => target.localPosition.y = from + (endValue - from) * t);
		}

		public static Tween DOScale(this Transform target, Vector3 endValue, float duration) {
			Vector3 from = Vector3.zero;
			return To(target, duration, () => from = target.localScale, t => target.localScale = from + (endValue - from) * t);
		}

		/// <summary>
		/// Shakes the scale around where it started, dying out, and ends where it started.
		/// </summary>
		public static Tween DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1) {
			Vector3 from = Vector3.zero;
			return To(target, duration, () => from = target.localScale,
				t => target.localScale = from + punch * ((1 - t) * Mathf.Sin(t * vibrato * Mathf.PI)));
		}

		public static Tween DOFade(this SpriteRenderer target, float endValue, float duration) {
			float from = 0;
			return To(target, duration, () => from = target.color.a, t => target.color.a = from + (endValue - from) * t);
		}

		public static Tween DOFade(this CanvasGroup target, float endValue, float duration) {
			float from = 0;
			return To(target, duration, () => from = target.alpha, t => target.alpha = from + (endValue - from) * t);
		}

		public static Tween DOColor(this Image target, Color endValue, float duration) {
			Color from = Color.white;
			return To(target, duration, () => from = target.color, t => target.color = Color.Lerp(from, endValue, t));
		}
	}
}
