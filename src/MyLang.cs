/*
 * Static wrapper around Localization. The static constructor initializes Localization and either
 * restores the saved language or, on first run, stores the system language, all before any member
 * is used. The Get overloads forward lookups, and the Language property applies a code and
 * persists it in PlayerPrefs. Helpers map Unity's SystemLanguage and plain strings to LangCode,
 * and AppPostfix gives a suffix per app edition.
 */
using UnityEngine;
using System;
using JALMENIA.GoogleDoc;

public class MyLang {
    private const string PREFS_Language = "Language";

    /// <summary>
    /// A static constructor runs once before the first access to any static member, so any use of
    /// MyLang triggers InitLanguage.
    /// </summary>
    static MyLang() { InitLanguage(); }

    public static string AppPostfix {
        get {
            // Free and full editions share a suffix. An unknown id is logged and falls back to
            // empty.
            switch (AppInfo.Id) {
                case AppInfo.ID.PuzzlesForKids:
                case AppInfo.ID.PuzzlesForKidsFull:
                    return string.Empty;
                case AppInfo.ID.SafariPuzzles:
                case AppInfo.ID.SafariPuzzlesFull:
                    return "_Safari";
                case AppInfo.ID.DinoPuzzles:
                case AppInfo.ID.DinoPuzzlesFull:
                    return "_Dinos";
                default:
                    Debug.LogError("AppPostfix: Unknown App: " + AppInfo.Id);
                    return string.Empty;
            }
        }
    }

    public static string Get(string name) {
        // This uses the section and language that Localization picks by default.
        return Localization.GetLocalizedString(name);
    }


    public static string Get(string name, LangCode language, LangSection section = LangSection.UI) {
        return Localization.GetLocalizedString(name, section, language);
    }

    /// <summary>
    /// Поиск строки дает меньшую производительность, поэтому делайте вызов
    /// MyLang.Get(string name, LangSection section) 
    /// в момент исполнения, а вызывающий скрипт следите за событием OnLanguageChanged
    /// </summary>
    /// <returns>The get.</returns>
    /// <param name="name">Name.</param>
    /// <param name="section">Section.</param>
    public static string Get(string name, LangSection section) {
        return Localization.GetLocalizedString(name, section);
    }


    /// <summary>
    /// Инициализирует локализацию и устанавливает текущий язык
    /// </summary>
    private static void InitLanguage() {
        Localization.Init();

        if (!PlayerPrefs.HasKey(PREFS_Language)) {
            // запишем в PlayerPrefs код системного языка
            Language = GetSystemLangCode();
        }
        else {
            // The fallback value only matters if the key is absent, which the HasKey check has
            // already ruled out.
            string savedLang = PlayerPrefs.GetString(PREFS_Language, Localization.CurrentLanguage.ToString());
            // A saved string that cannot be parsed becomes en through StringToLangCode.
            Localization.SetLanguage(StringToLangCode(savedLang));
        }
    }


    public static LangCode Language {
        get {
            return Localization.CurrentLanguage;
        }
        set {
            Localization.SetLanguage(value);
            // Stored as the enum name, for example "de", which StringToLangCode parses back.
            PlayerPrefs.SetString(PREFS_Language, value.ToString());
        }
    }

    public static LangCode DefaultLanguage {
        get { return LangCode.en; }
    }

    public static LangCode CurrentLanguage() {
        return Language;
    }

    public static string CurrentLanguageStr {
        get { return Language.ToString(); }
    }




    // ================================
    #region ===     Системные языки          ===
    #endregion

    public static SystemLanguage GetSystemLanguage() {
        return Application.systemLanguage;
    }

    public static LangCode GetSystemLangCode() {
        return SystemLanguageToLangCode(GetSystemLanguage());
    }


    /// <summary>
    /// Переводим название Системного языка из Unity в LangCode
    /// </summary>
    /// <returns>LangCode</returns>
    public static LangCode SystemLanguageToLangCode(SystemLanguage name) {
        // Belarusian and Ukrainian map to ru. Any language not listed, such as Italian, gets en.
        switch (name) {
            case SystemLanguage.Belarusian:
            case SystemLanguage.Russian:
            case SystemLanguage.Ukrainian:
                return LangCode.ru;
            case SystemLanguage.German:
                return LangCode.de;
            case SystemLanguage.Spanish:
                return LangCode.es;
            case SystemLanguage.French:
                return LangCode.fr;
            default:
                return LangCode.en;
        }
    }

    public static LangCode StringToLangCode(string name) {
        LangCode code = LangCode.en;

        try {
            // Parsing ignores case, so "DE" and "de" both match. A null or unknown name throws, is
            // logged and leaves en. A numeric string such as "7" parses without error even if no
            // LangCode has that value.
            code = (LangCode)Enum.Parse(typeof(LangCode), name, true);
        }
        catch (Exception) {
            Debug.LogError("StringToLangCode(), language not found: " + name);
        }

        return code;
    }


}
