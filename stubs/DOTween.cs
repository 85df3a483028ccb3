// Stand-in for the DOTween tween library's DOTweenAnimation component: fades the CanvasGroup
// on its own object up to full alpha when played forward.
using System.Collections;
using UnityEngine;

namespace DG.Tweening {
	public class DOTweenAnimation : MonoBehaviour {
		public float duration = 0.5f;

		public void DOPlayForward() {
			StartCoroutine(FadeIn(GetComponent<CanvasGroup>()));
		}

		IEnumerator FadeIn(CanvasGroup group) {
			float start = group.alpha;
			float elapsed = 0f;
			while (elapsed < duration) {
				group.alpha = start + (1f - start) * (elapsed / duration);
				yield return null;
				elapsed += Time.deltaTime;
			}
			group.alpha = 1f;
		}
	}
}
