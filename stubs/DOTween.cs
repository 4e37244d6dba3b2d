// Stand-in for DOTween (tweening library): plain, for running the game here.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public class Tween
	{
		internal float delay, elapsed;
		internal bool ignoreTimeScale;
		internal TweenCallback onComplete;
	}

	public static class DOVirtual
	{
		static DOTweenComponent ticker;

		public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
		{
			if (ticker == null) {
				GameObject go = new GameObject("[DOTween]");
				Object.DontDestroyOnLoad(go);
				ticker = go.AddComponent<DOTweenComponent>();
			}
			Tween t = new Tween { delay = delay, onComplete = callback, ignoreTimeScale = ignoreTimeScale };
			ticker.tweens.Add(t);
			// This stub has no Kill or Pause for the returned Tween, unlike DOTween, so a queued
			// call cannot be cancelled.
			return t;
		}
	}

	// The hidden ticker: counts each pending call down and runs it once.
	public class DOTweenComponent : MonoBehaviour
	{
		internal List<Tween> tweens = new List<Tween>();

		void Update()
		{
			foreach (Tween t in tweens.ToArray()) {
				t.elapsed += t.ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
				if (t.elapsed < t.delay)
					continue;
				tweens.Remove(t);
				try { t.onComplete?.Invoke(); }
				catch (System.Exception e) { Debug.LogException(e); }
			}
		}
	}
}
