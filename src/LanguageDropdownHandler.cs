/*
 * Fills a Dropdown with one option per LangCode value, each labelled with the localized text for
 * the enum name and a flag sprite from Resources, then selects the current language. Option
 * indexes follow the Enum.GetValues order, which OnDropdownValueChanged relies on to map the
 * chosen index back to a LangCode and set MyLang.Language.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using JALMENIA.GoogleDoc;

public class LanguageDropdownHandler : MonoBehaviour
{
    private Dropdown dropdown;

    void Start() {
        dropdown = GetComponent<Dropdown>();
        InitLanguages();
    }

    void InitLanguages() {
        Array langs = Enum.GetValues(typeof(LangCode));
        dropdown.options.Clear();

        for (int i = 0; i < langs.Length; i++) {
            Debug.Log("* " + langs.GetValue(i));
            string lang = langs.GetValue(i).ToString();
            Dropdown.OptionData o = new Dropdown.OptionData(MyLang.Get(lang), GetLanguageFlag(lang));
            dropdown.options.Add(o);
        }

        UpdateLanguageValue();
    }

    Sprite GetLanguageFlag(string lang) {
        // Loads Resources/Sprites/Flags/ plus the enum name; a missing sprite gives null and the
        // option shows no image.
        return Resources.Load("Sprites/Flags/" + lang, typeof(Sprite)) as Sprite;
    }


    void UpdateLanguageValue() {
        Array langs = Enum.GetValues(typeof(LangCode));
        for (int i = 0; i < langs.Length; i++) {
            // When no value matches, the dropdown selection is left unchanged.
            if((LangCode)langs.GetValue(i) == MyLang.Language) {
                dropdown.value = i;
                dropdown.RefreshShownValue(); 
            }
        }
    }

    public void OnDropdownValueChanged() {
        Array langs = Enum.GetValues(typeof(LangCode));
        // Correct only while the options keep the order that InitLanguages gave them.
        MyLang.Language = (LangCode)langs.GetValue(dropdown.value);
    }
}
