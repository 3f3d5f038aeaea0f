/*
 * Puts localized text and a header font on this object's UI Text, and applies it again when the
 * language changes or the object is enabled. Awake applies it once and subscribes to the
 * language-changed event, and OnDestroy unsubscribes. The mLanguage cache means work is done only
 * when the current language differs from the one last applied. The font name read from the
 * localization table is matched against the fonts array filled in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

// локализуем заголовки.

public class LocalizeHeader : MonoBehaviour {
	[Serializable]
	public struct HeaderFont {
		public string name;  // имя шрифта (задается в таблице локализации)
		public Font font;
		public int defaultSize;
	}

	struct FontSearchResult {
		public Font font;
		public int fontSize;
	}

    public string key;
	public HeaderFont[] fonts;
	public bool singleLine;
	public float fontScale = 1.0f;

	[Tooltip("Если true, то не локализуем, а только устанавливаем шрифты")]
	public bool setFontOnly;

    /// <summary>
    /// Null until the first Localize call, so the first call always finds it unequal and applies.
    /// </summary>
    JALMENIA.GoogleDoc.LangCode? mLanguage;

    public void Awake() {
		Localize();
		JALMENIA.GoogleDoc.Localization.OnLanguageChanged += Localization_OnLanguageChanged;
	}

	public void Localize() {
		if (mLanguage != MyLang.CurrentLanguage())   {
            mLanguage = MyLang.CurrentLanguage();

			Text lbl = GetComponent<Text>();

			string text = string.Empty;
			if (! setFontOnly) {
                if (singleLine)
                {
					string key1 = string.IsNullOrEmpty(key) ? lbl.name : key;
					text = MyLang.Get(key1);
				}
                else
                {
					// In two-line mode the text comes from two keys, the base key (or the object
					// name) with suffix 1 or 2 plus MyLang.AppPostfix. For example, key "Title"
					// reads "Title1" and "Title2", each followed by the postfix, and joins them
					// with a newline.
					string rowKey = (string.IsNullOrEmpty(key) ? lbl.name + "1" : key + "1") + MyLang.AppPostfix;
					string rowKey2 = (string.IsNullOrEmpty(key) ? lbl.name + "2" : key + "2") + MyLang.AppPostfix;
					text = MyLang.Get(rowKey) + "\n" + MyLang.Get(rowKey2);
                }
			}

			string fontName = MyLang.Get("HeaderFont");
			FontSearchResult searchResult = FindHeaderFont(fontName);
            Debug.Log("* Header Font: " + searchResult.font.name + "  size:" + searchResult.fontSize);

			if (lbl) {
                if (!setFontOnly) {
                    lbl.text = text;
                }
				lbl.font = searchResult.font;
				// Example: a size of 40 from the table with fontScale 1.5 gives 60.
				lbl.fontSize = Mathf.RoundToInt(searchResult.fontSize * fontScale);
			}
		}
	}

	/// <summary>
	/// The first entry of fonts is the fallback, so the array needs at least one element.
	/// </summary>
	FontSearchResult FindHeaderFont(string name) {
		// по умолчанию берем первый шрифт из списка
		FontSearchResult fontResult = new FontSearchResult();
		fontResult.font = fonts[0].font;
		fontResult.fontSize = fonts[0].defaultSize;

        // A table value of "default", in any letter case and with surrounding spaces, keeps the
        // first font at its default size.
        if (name.Trim().ToUpper() == "DEFAULT") {
            return fontResult;
        }

		//  имя может иметь вид "FontName-12" или просто "FontName"
		string[] parts = name.Split(new char[]{'-'});
		// Example: "Bold-12" gives two parts and picks the entry named Bold at size 12. "Bold"
		// alone uses that entry's defaultSize. A name with more than one dash is rejected.
		if (parts.Length > 0 && parts.Length <= 2) {
			string fontName = parts[0].Trim();
			foreach (var hFont in fonts) {
				if (hFont.name == fontName) {
					fontResult.font = hFont.font;
					fontResult.fontSize = hFont.defaultSize;
					if (parts.Length == 2) {
						// If the size part doesn't parse, TryParse sets the size to 0.
						int.TryParse(parts[1], out fontResult.fontSize);
					}
					return fontResult;
				}
			}
            // An unmatched name keeps the first font as the result.
            Debug.LogError("* Font not found: " + fontName);
		} else {
            Debug.LogError("* Invalid font name");
		}

        return fontResult;
    }

    void Localization_OnLanguageChanged()
    {
        Debug.Log("Localization Chnaged: " + JALMENIA.GoogleDoc.Localization.CurrentLanguage);
        Localize();
    }

    void OnEnable()
    {
        // Applies again on enable; the mLanguage check skips the work when the language hasn't
        // changed.
        Localize();
    }

    void OnDestroy()
    {
        JALMENIA.GoogleDoc.Localization.OnLanguageChanged -= Localization_OnLanguageChanged;
    }
}
