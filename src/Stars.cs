using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Stars : MonoBehaviour {
	public Image[] stars; // Набор картинок, гашающихся перед началом игры
	public AudioClip starSound;	// Появление звездочки
	public float delay = 0;		// Задержка между появлением очередной звезды

    /// <summary>
    /// All stars start hidden so that none shows before the reveal.
    /// </summary>
    void Awake() {
        HideStars();
    }

	// Активация/дезактивация всех звезд
	public void HideStars() {
		for (int i = 0; i < stars.Length; ++i) {
			stars [i].gameObject.SetActive (false);
		}
	}

	public void ShowStars(int starCount) {
		for (int i = 0; i < stars.Length; ++i) {
			// Shows exactly the first starCount stars; a count of 0 hides them all.
			stars [i].gameObject.SetActive (starCount > i);
		}
	}

	// Последовательная активация звезд
	// Возвращает время, затрачиваемое на весь процесс
	public float ShowStarsAnimated(int starCount) {
		// Returns the total reveal time: 3 stars with a delay of 0.5 take 1.5 s.
		StartCoroutine (doShowStarsAnimated (starCount));
		return starCount * delay;
	}

	IEnumerator doShowStarsAnimated(int starCount) {
		for (int i = 0; i < stars.Length; ++i) {
			if (starCount > i) {
				stars [i].gameObject.SetActive (true);
				stars [i].GetComponent<Animation> ().Play ();
				yield return new WaitForSeconds (delay);
				// Each star's sound plays after its delay, not at the moment the star appears.
				MyUtils.PlayClip (starSound);
			} else {
				stars [i].gameObject.SetActive (false);
			}
		}
	}
}
