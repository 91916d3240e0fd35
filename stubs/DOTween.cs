// Stand-in for the DOTween plug-in (DG.Tweening). No renderer here, so a tween takes its end value at
// once; SetRelative makes that the start plus the value.
using System;
using UnityEngine;

namespace DG.Tweening {
	public enum Ease { Linear }

	public class Tweener {
		readonly Action<bool> apply;

		internal Tweener(Action<bool> apply) {
			this.apply = apply;
			apply(false);
		}

		public Tweener SetEase(Ease ease) { return this; }
		public Tweener SetDelay(float delay) { return this; }
		public Tweener Play() { return this; }

		public Tweener SetRelative() {
			apply(true);
			return this;
		}
	}

	public static class ShortcutExtensions {
		public static Tweener DOMoveY(this Transform target, float endValue, float duration) {
			float start = target.position.y;
			return new Tweener(relative => target.position = new Vector3(target.position.x, relative ? start + endValue : endValue, target.position.z));
		}

		public static Tweener DOScale(this Transform target, float endValue, float duration) {
			return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) {
			return new Tweener(relative => target.localScale = endValue);
		}

		public static Tweener DOColor(this Camera target, Color endValue, float duration) {
			return new Tweener(relative => target.backgroundColor = endValue);
		}
	}

	/// <summary>An animation set up in the scene; with nothing to draw, playing it changes nothing.</summary>
	public class DOTweenAnimation : MonoBehaviour {
		public void DOPlay() {}
		public void DORestart() {}
	}
}
