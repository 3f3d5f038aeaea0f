// Stand-in for the JALMENIA.GoogleDoc plug-in's Localization: the strings come from the "Puzzles Localization" sheets, one sheet per LangSection.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace JALMENIA.GoogleDoc
{
	/// <summary>
	/// A sheet has a header row, then a row per key: column A the key, then a column per language in LangCode order.
	/// </summary>
	public static class Localization
	{
		const string DOC_NAME = "Puzzles Localization";

		static LangCode currentLanguage = LangCode.en;
		static Dictionary<LangSection, Dictionary<string, List<string>>> sections = new Dictionary<LangSection, Dictionary<string, List<string>>> ();

		public static event Action OnLanguageChanged;

		public static LangCode CurrentLanguage
		{
			get { return currentLanguage; }
		}

		/// <summary>
		/// Nothing to prepare: each sheet is read on its first lookup.
		/// </summary>
		public static void Init ()
		{
		}

		public static void SetLanguage (LangCode language)
		{
			if (language == currentLanguage)
			{
				return;
			}
			currentLanguage = language;
			if (OnLanguageChanged != null)
			{
				OnLanguageChanged ();
			}
		}

		public static string GetLocalizedString (string key)
		{
			return GetLocalizedString (key, LangSection.UI, currentLanguage);
		}

		public static string GetLocalizedString (string key, LangSection section)
		{
			return GetLocalizedString (key, section, currentLanguage);
		}

		/// <summary>
		/// A missing key, or an empty cell, returns the key and logs it.
		/// </summary>
		public static string GetLocalizedString (string key, LangSection section, LangCode language)
		{
			List<string> row;
			int column = 1 + (int)language;
			if (GetSection (section).TryGetValue (key, out row) && column < row.Count && row [column].Length > 0)
			{
				return row [column];
			}
			Debug.LogWarning ("Localization: key not found: " + key + " (" + section + ", " + language + ")");
			return key;
		}

		static Dictionary<string, List<string>> GetSection (LangSection section)
		{
			Dictionary<string, List<string>> keys;
			if (!sections.TryGetValue (section, out keys))
			{
				keys = new Dictionary<string, List<string>> ();
				var rows = API.GetSheet (DOC_NAME, section.ToString ());
				for (int i = 1; i < rows.Count; i++)
				{
					keys [rows [i] [0]] = rows [i];
				}
				sections.Add (section, keys);
			}
			return keys;
		}
	}
}
