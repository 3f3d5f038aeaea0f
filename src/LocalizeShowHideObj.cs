/*
 * Shows or hides its own game object from a yes/no value in the localization table. The check runs
 * in Awake, on enable and on language change.
 */
using UnityEngine;

// локализуем объект на сцене
// если перевод = yes, то показываем, если no, то скрываем объект

public class LocalizeShowHideObj : MonoBehaviour
{
    public string key;
    JALMENIA.GoogleDoc.LangCode? mLanguage;

    public void Awake() {
		ShowHideObj();
		JALMENIA.GoogleDoc.Localization.OnLanguageChanged += Localization_OnLanguageChanged;
	}

	public void ShowHideObj() {
		// The check is skipped while the language matches the one last applied.
		if (mLanguage != MyLang.CurrentLanguage()) {
            mLanguage = MyLang.CurrentLanguage();
            
            string key1 = string.IsNullOrEmpty(key) ? this.name : key;
            // The match ignores letter case and surrounding spaces; any value other than yes hides
            // the object.
            string text = MyLang.Get(key1).ToUpper().Trim();
            gameObject.SetActive(text == "YES");
		}
	}

    void Localization_OnLanguageChanged()
    {
		ShowHideObj();
    }

    void OnEnable()
    {
        ShowHideObj();
    }

    void OnDestroy()
    {
        JALMENIA.GoogleDoc.Localization.OnLanguageChanged -= Localization_OnLanguageChanged;
    }
}
