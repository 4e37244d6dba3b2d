using System;
using UnityEngine;
using DG.Tweening;

namespace AppUtilities {

	// UI helpers: show/hide tweens for panels and SetActive over arrays.
	public static class Utils {

		// show activates the target at once; after duration (negative: 0.25 s) a hide deactivates it,
		// then onComplete runs. independentUpdate: timed in unscaled time.
		public static void playTween (GameObject target, bool show = true, Action<GameObject> onComplete = null, bool independentUpdate = false, float duration = -1f) {
			if (show)
				target.SetActive(true);
			DOVirtual.DelayedCall(duration < 0f ? 0.25f : duration, () => {
				// Like DOTween, a tween whose target was destroyed meanwhile does not complete.
				if (target == null)
					return;
				if (!show)
					target.SetActive(false);
				if (onComplete != null)
					onComplete(target);
			}, independentUpdate);
		}

		public static void setVisibleTween (GameObject target) {
			setVisible(target, true);
		}

		public static void setVisible (GameObject target, bool value) {
			target.SetActive(value);
		}

		public static void SetActive (GameObject[] arr, bool value) {
			foreach (GameObject a in arr)
				a.SetActive(value);
		}

		// Only arr[index] gets value, the others the opposite.
		public static void SetActive (GameObject[] arr, bool value, int index) {
			for (int i = 0; i < arr.Length; i++)
				arr[i].SetActive(i == index ? value : !value);
		}

		public static void SetActive (Component c, bool value) {
			c.gameObject.SetActive(value);
		}
	}
}
