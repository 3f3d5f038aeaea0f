/*
 * Declares two enums: one of two-letter language codes, one of named content sections.
 */
using UnityEngine;

#pragma warning disable 0168

namespace JALMENIA.GoogleDoc
{
    /// <summary>
    /// Values follow declaration order, so en is 0 and es is 4.
    /// </summary>
    public enum LangCode
    {
        en,
        ru,
        de,
        fr,
        es
    }


    public enum LangSection
    {
        UI,
        Animals,
        Levels
    }


 


    #pragma warning restore 0168
}
