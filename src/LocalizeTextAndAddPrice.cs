/*
 * Fills the Text on this object with the localized string for key, or for the object's name when
 * key is empty, followed by a price chosen by priceToDisplay. Localize runs on Awake, on OnEnable
 * and on each language change; the handler is added in Awake and removed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using JALMENIA.GoogleDoc;

public class LocalizeTextAndAddPrice : MonoBehaviour {
    public PriceToDisplay priceToDisplay;
    public enum PriceToDisplay { CurrentCategory, FullVersion, SaleVersion }
    public string key;

    Nullable<LangCode> mLanguage;

    public void Awake() {
        Localize();
        Localization.OnLanguageChanged += Localization_OnLanguageChanged;
    }

    public void Localize() {
        // mLanguage starts null, so the first call always applies. Later calls do nothing while
        // the language is unchanged, so re-enabling alone does not pick up a price that became
        // available later.
        if (mLanguage != MyLang.CurrentLanguage())
        {
            mLanguage = MyLang.CurrentLanguage();
            Text _lbl = GetComponent<Text>();
            string _key = string.IsNullOrEmpty(key) ? _lbl.name : key;
            string _text = MyLang.Get(_key);
            string _price = string.Empty;
            switch (priceToDisplay)
            {
                case PriceToDisplay.CurrentCategory:
                    _price = Purchaser.GetCategoryPrice(PuzzleLevels.currentCategory.Name);
                    break;
                case PriceToDisplay.FullVersion:
                    _price = Purchaser.GetFullVersionPrice(false);
                    break;
                case PriceToDisplay.SaleVersion:
                    _price = Purchaser.GetFullVersionPrice(true);
                    break;
                default:
                    break;
            }
            // A non-empty price is appended after a space.
            if (_price != string.Empty)
            {
                _text = _text + " " + _price;
            }
            if (_lbl)
            {
                _lbl.text = _text;
            }
        }
    }

    void Localization_OnLanguageChanged()
    {
        Debug.Log("Localization Chnaged: " + Localization.CurrentLanguage);
        Localize();
    }
    void OnEnable()
    {
        Localize();
    }
    void OnDestroy()
    {
        Localization.OnLanguageChanged -= Localization_OnLanguageChanged;
    }
}
