/*
 * Replaces the sprite on this object's Image with a per-language sprite from Resources. This
 * happens in Awake, on enable and on the language-changed event, and the event subscription is
 * removed on destroy.
 */
using UnityEngine;
using UnityEngine.UI;

// локализуем изображения

public class LocalizeImage : MonoBehaviour
{
	const string BASE_PATH = "Sprites/";

	[Tooltip("Имя спрайта. Должен быть в папке Resources/Sprites/XX")]
	public string spriteResName;

    JALMENIA.GoogleDoc.LangCode? mLanguage;

    public void Awake() {
		Localize();
		JALMENIA.GoogleDoc.Localization.OnLanguageChanged += Localization_OnLanguageChanged;
	}
	
	public void Localize() {
		if (mLanguage != MyLang.CurrentLanguage())   {
            mLanguage = MyLang.CurrentLanguage();

			Image img = GetComponent<Image>();
			
			// The path includes the language code, e.g. Sprites/ru/ followed by spriteResName,
			// resolved inside a Resources folder.
			Sprite sprite = Resources.Load<Sprite>(BASE_PATH + mLanguage + "/" + spriteResName);
			// если не нашли локализованный спрайт, то берем английский
			if (sprite == null) {
				sprite = Resources.Load<Sprite>(BASE_PATH + MyLang.DefaultLanguage + "/" + spriteResName);
			}
			// If neither the localized nor the default-language sprite loads, the Image keeps its
			// current sprite.
			if (sprite != null) {
				img.sprite = sprite;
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
