/*
 * Shows or hides a group of buttons by running each EasyTween in turn, 0.2 s apart. ShowButtons
 * activates the object first, since a coroutine cannot start on an inactive one, and HideButtons
 * only starts when the object is active. Hiding deactivates the object 0.5 s after the last tween.
 * OnEnable resets the CanvasGroup alpha to 1, and OnDisable collapses each tween's scale to zero.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ShowHideLargeButtons : MonoBehaviour {
	public EasyTween[] StartAnimations;
	private CanvasGroup canvasGroup;
	public float hideDelay = 1.0f;
	public float hideTime = 0.3f;


    void Start(){
    }

	void OnEnable() {
		this.canvasGroup = this.GetComponent<CanvasGroup> ();
		this.canvasGroup.alpha = 1;
	}

	void OnDisable() {
		foreach (var tween in StartAnimations) {
			tween.rectTransform.localScale = Vector3.zero;
		}
	}

	public void ShowButtons() {
		this.gameObject.SetActive (true);
		StartCoroutine (this.ShowHideButtonsAnimated (true, 0.2f));
	}

	public void HideButtons() {
		if (this.gameObject.activeSelf) {
			StartCoroutine (this.ShowHideButtonsAnimated (false, 0.2f));
		}
	}

	IEnumerator doShowHideButtons(bool show, float time, float delayTime = 0f) {
		yield return new WaitForSeconds (delayTime);
		float startAlpha = show ? 0 : 1;
		float stopAlpha = show ? 1 : 0;
		float t = time;
		while (t > 0) {
			// t counts down from time, so alpha runs from startAlpha toward stopAlpha and is then
			// set exactly to stopAlpha.
			this.canvasGroup.alpha = Mathf.Lerp (stopAlpha, startAlpha, t / time);
			t -= Time.deltaTime;
			yield return 0;
		}
		this.canvasGroup.alpha = stopAlpha;
		if (!show) {
			this.gameObject.SetActive (false);
		}
	}

	IEnumerator ShowHideButtonsAnimated(bool show, float delayTime = 0f) {
		foreach (var tween in this.StartAnimations) {
			if (show) {
				tween.animationParts.ObjectState = UITween.AnimationParts.State.CLOSE;
			} else {
				tween.animationParts.ObjectState = UITween.AnimationParts.State.OPEN;
			}
			tween.OpenCloseObjectAnimation ();
			yield return new WaitForSeconds (delayTime);
		}
		if (!show) {
			yield return new WaitForSeconds (0.5f);
			this.gameObject.SetActive (false);
		}
	}			
}
