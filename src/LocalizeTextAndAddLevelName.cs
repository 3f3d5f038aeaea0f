/*
 * Sets this object's UI Text from the localization table, keyed by the key field or the object's
 * name. It then inserts the current puzzle category's name. It runs in Awake, on enable and on
 * language change, gated by the cached language.
 */
using UnityEngine;
using UnityEngine.UI;

//Переводчик для текста, дополненный названием категории. В тексте все упоминания [0] заменяются на название категории

public class LocalizeTextAndAddLevelName : MonoBehaviour
{
    public string key;
    JALMENIA.GoogleDoc.LangCode? mLanguage;

	public void Awake() {
		Localize();
		JALMENIA.GoogleDoc.Localization.OnLanguageChanged += Localization_OnLanguageChanged;
	}
	
	public void Localize() {
		if (mLanguage != MyLang.CurrentLanguage())    {
            mLanguage = MyLang.CurrentLanguage();

			Text lbl = this.GetComponent<Text>();
			string key1 = string.IsNullOrEmpty(key) ? lbl.name : key;
			string text = MyLang.Get(key1);
			
			// Example: "Level [0] done" with category name "Animals" becomes "Level Animals done".
			// PuzzleLevels.currentCategory must be set before each application.
			text = text.Replace("[0]", PuzzleLevels.currentCategory.LocalizedName);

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
