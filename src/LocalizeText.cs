/*
 * Sets this object's UI Text from the localization table, using the key field or, if that is
 * empty, the object's name. It runs in Awake, on enable and on each language-changed event.
 */
using UnityEngine;
using UnityEngine.UI;

// Обычный переводчик для Текста
// Текст берем из таблицы локализации

public class LocalizeText : MonoBehaviour
{
    
    public string key;
    JALMENIA.GoogleDoc.LangCode? mLanguage;

	public void Awake() {
		Localize();
		JALMENIA.GoogleDoc.Localization.OnLanguageChanged += Localization_OnLanguageChanged;
	}

	public void Localize() {
		// mLanguage starts as null, so the first call always applies the text. Later calls do
		// nothing until the current language differs.
		if (mLanguage != MyLang.CurrentLanguage())  {
            mLanguage = MyLang.CurrentLanguage();

			Text lbl = this.GetComponent<Text>();
			string key1 = string.IsNullOrEmpty(key) ? lbl.name : key;
			string text = MyLang.Get(key1);
			if (lbl) {
				lbl.text = text;
			}
		}
	}

    void Localization_OnLanguageChanged()
    {
        Debug.Log("Localization Chnaged: " + JALMENIA.GoogleDoc.Localization.CurrentLanguage);
        Localize();
    }

    void OnEnable()
    {
        Localize();
    }

    void OnDestroy()
    {
        JALMENIA.GoogleDoc.Localization.OnLanguageChanged -= Localization_OnLanguageChanged;
    }
}
