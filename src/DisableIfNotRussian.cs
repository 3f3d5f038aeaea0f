/*
 * Deactivates its own game object at start unless the current language is Russian.
 */
using UnityEngine;

public class DisableIfNotRussian : MonoBehaviour {

	void Start () {
		if (MyLang.Language != JALMENIA.GoogleDoc.LangCode.ru) {
			gameObject.SetActive(false);
		}
	}
}
