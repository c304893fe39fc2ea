// Stands in for DOTween: only the members this project calls; DOTween.ManualUpdate runs tweens.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
	public enum Ease { Linear, InQuad }

	public class Tween
	{
		internal float from, to, duration, elapsed;
		internal Action<float> setter;
		/// <summary>
		/// With no SetEase, this stub runs a tween linearly; DOTween's default ease is OutQuad.
		/// </summary>
		Ease ease;
		Action onComplete;

		public Tween SetEase(Ease ease) { this.ease = ease; return this; }
		public Tween OnComplete(Action action) { onComplete = action; return this; }

		public void Kill(bool complete = false)
		{
			// Removed first, so a kill from inside OnComplete finds nothing left to kill.
			if (DOTween.running.Remove(this) && complete)
			{
				setter(to);
				onComplete?.Invoke();
			}
		}

		internal void Step(float deltaTime)
		{
			elapsed += deltaTime;
			if (elapsed < duration)
				setter(DOVirtual.EasedValue(from, to, elapsed / duration, ease));
			else
				Kill(true);
		}
	}

	public static class DOTween
	{
		internal static readonly List<Tween> running = new();

		public static Tween To(Func<float> getter, Action<float> setter, float endValue, float duration)
		{
			var tween = new Tween { from = getter(), to = endValue, duration = duration, setter = setter };
			running.Add(tween);
			return tween;
		}

		/// <summary>
		/// unscaledDeltaTime is ignored here, whereas DOTween uses it for tweens on unscaled time.
		/// </summary>
		public static void ManualUpdate(float deltaTime, float unscaledDeltaTime)
		{
			foreach (Tween tween in running.ToArray())
				tween.Step(deltaTime);
		}
	}

	public static class DOVirtual
	{
		public static float EasedValue(float from, float to, float lifetimePercentage, Ease easeType)
		{
			float t = Math.Clamp(lifetimePercentage, 0, 1);
			return from + (to - from) * (easeType == Ease.InQuad ? t * t : t);
		}
	}
}
