/*
 * Shows and hides a popup: PopUp turns on the backdrop and grows the contents from zero to full
 * size in 0.2 s, and Close shrinks them over 0.1 s.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;

public class YYPopUp : MonoBehaviour {

	public GameObject backgroundPanel ;
	public GameObject contents ;

	void Start () {
	}

	public void PopUp() {
		backgroundPanel.SetActive (true);
		backgroundPanel.GetComponent<DOTweenAnimation> ().DOPlay ();
		contents.SetActive (true);
		contents.transform.localScale = new Vector3(0.00f, 0.00f, 0.00f);
		contents.transform.DOScale (1.00f, 0.2f)
			.SetEase (Ease.Linear);
	}

	public void Close() {
		contents.transform.DOScale (0.00f, 0.1f)
			.SetEase (Ease.Linear);
		// The backdrop hides at once, not after the shrink, and the contents stay active at zero
		// scale.
		backgroundPanel.SetActive (false);
	}
}
