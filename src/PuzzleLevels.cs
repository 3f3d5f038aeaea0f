/*
 * Loads the puzzle catalogue from the "Levels" sheet and keeps track of the current category and
 * puzzle. The static constructor reads the rows once, grouping PuzzleInfo entries by category in
 * sheet order; the first three categories found are free. PuzzleCategory decides whether it is
 * unlocked from its free flag, a purchase flag cached from PlayerPrefs, the full version, or a
 * timed unlock. PuzzleInfo builds the Resources paths for the picture, the spoken name per
 * language and the sound, and stores the best star count in PlayerPrefs. The navigation helpers
 * find the current puzzle by id in the current category's list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using JALMENIA.GoogleDoc;

public class PuzzleCategory
{
	public string Name; 
	
	bool isFree;

	float lockTimeSecs;
	
	/// <summary>
	/// Stays null until it is first read from PlayerPrefs.
	/// </summary>
	bool? isPurchased;

	public PuzzleCategory (string name, bool isFree)
	{
		Name = name;
		this.isFree = isFree;
	}

	public string LocalizedName
	{
		get	{return MyLang.Get (Name, LangSection.Animals);}
	}

	public bool IsFree	{ get	{return isFree;}}

	public bool IsPurchased
	{
		// Key such as "IsPurchased-pets", which defaults to false.
		get {return GetBoolValue ("IsPurchased-" + Name, ref isPurchased, false);}
		set 
		{
			// Before the first read isPurchased is null, so this comparison is true and the first
			// set always saves and notifies, even when the stored value is the same.
			if (isPurchased != value)
			{
				SetBoolValue ("IsPurchased-" + Name, ref isPurchased, value);
				AppSettings.PurchaseStateChanged ();
			}
		}
	}

	public bool IsCategoryUnlocked ()
	{
		// A timed unlock counts only while GetTimeToLock is positive.
		return isFree || IsPurchased || AppInfo.IsFullVersion || GetTimeToLock () > 0;
	}

	public void UnlockTemporary (float unlockTimeSecs)
	{
		// The timer uses time since app start and is kept only in memory, so it does not survive a
		// restart; unlocking for 60 s at 100 s sets 160, and at 130 s GetTimeToLock returns 30.
		lockTimeSecs = Time.realtimeSinceStartup + unlockTimeSecs;
	}

	public float GetTimeToLock ()
	{
		// This is negative once the timer has expired, and also for a category that was never
		// unlocked.
		var lockTime = lockTimeSecs - Time.realtimeSinceStartup;
		return lockTime;
	}

	public string GetPurchaseStateStr ()
	{
		// For example, the full version with a purchase gives "FULL+Unlocked".
		string purchaseState = "Free";
		if (AppInfo.IsFullVersion)
		{
			purchaseState = "FULL";
			if (IsPurchased)
			{
				purchaseState += "+Unlocked";
			}
		}
		else
		if (IsPurchased)
		{
			purchaseState = "Unlocked";
		}

		return purchaseState;
	}

	private static bool GetBoolValue (string paramName, ref bool? paramVar, bool defaultValue)
	{
		if (paramVar == null)
		{	
			// The value is stored as 1 or 0, and any nonzero value reads as true.
			paramVar = (PlayerPrefs.GetInt (paramName, (defaultValue ? 1 : 0)) == 0) ? false : true; 
		}

		return (paramVar == true);
	}

	private static void SetBoolValue (string paramName, ref bool? paramVar, bool value)
	{
		paramVar = value;
		PlayerPrefs.SetInt (paramName, paramVar == true ? 1 : 0); 
		PlayerPrefs.Save ();
	}
}

[Serializable]
public class PuzzleInfo
{
	public string categoryName = string.Empty;
	public string id = string.Empty;
	public ImageLicenseInfo LicenseInfo;

	bool isAnimalMakeSounds = true;

	public PuzzleInfo (string id, string category)
	{
		char[] TrimSymbols = new char [] {'*', ' '};		// символ * обозначает, что животное не издает звук

		// A '*' anywhere in the id disables the sound, and Trim removes '*' and spaces only at the
		// ends, so "cat*" becomes "cat" with no sound.
		IsAnimalMakeSounds = (id.IndexOf ('*') < 0);
		this.id = id.Trim (TrimSymbols);

		categoryName = category;
	}

	public string Name
	{
		get	{return MyLang.Get (id, LangSection.Animals);}
	}

	public bool IsAnimalMakeSounds
	{
		get {return isAnimalMakeSounds;}
		set {isAnimalMakeSounds = value;}
	}

	string GetStarUserInfoPath ()
	{
		// Key such as "pets:dog"; an empty part is only logged and the key is still returned.
		string p = categoryName + ":" + id;

		if (string.IsNullOrEmpty (categoryName.Trim ()) || string.IsNullOrEmpty (id.Trim ()))
		{
			Debug.Log ("GetStarUserInfoPath(), invalid path:" + p);
		}

		return p;
	}

	public int StarCount 
	{ 
		get {return PlayerPrefs.GetInt (GetStarUserInfoPath (), 0);}
		set 
		{ 
			PlayerPrefs.SetInt (GetStarUserInfoPath (), value); 
			PlayerPrefs.Save ();
		} 
	}

	public void SetStarCountIfMoreStars (int starCount)
	{
		// The stored count can only go up.
		if (StarCount < starCount)
		{
			StarCount = starCount;
		}
	}

	public bool IsCreativeCommons ()
	{
		return (LicenseInfo != null && LicenseInfo.IsCreativeCommons ());
	}

	public string GetImageResPath ()
	{
		return "Images/" + categoryName + "/" + id;
	}

	public Texture2D LoadTextureFromRes ()
	{
		string path = GetImageResPath ();
		var t = Resources.Load (path, typeof (Texture2D)) as Texture2D;
		if (!t)
		{
			Debug.LogError ("LoadTextureFromRes() == null, " + path);
		}

		return t;
	}

	public string GetAnimalNameResPath (LangCode lang)
	{
		// The enum name becomes the folder, so LangCode.en gives "Names/en/" followed by the id.
		return "Names/" + lang + "/" + id;
	}

	public AudioClip LoadAnimalNameFromRes ()
	{
		string path = GetAnimalNameResPath (MyLang.Language);

		var t = Resources.Load (path, typeof (AudioClip)) as AudioClip;
		if (!t)
		{
			Debug.LogError ("LoadAnimalNameFromRes() == null, " + path);
		}

		return t;
	}

	public AudioClip LoadAnimalSoundFromRes ()
	{
		if (isAnimalMakeSounds)
		{
			string path = "Sounds/" + id;
			var t = Resources.Load (path, typeof (AudioClip)) as AudioClip;
			if (!t)
			{
				Debug.LogError ("LoadAnimalSoundFromRes() == null, " + path);
			}

			return t;
		}

		// Silent puzzles return null without logging an error.
		return null;
	}

	public bool CheckResources ()
	{
		// &= runs every check even after one fails, so every missing resource gets logged.
		bool success = true;

		// Проверка локализации названий.
		success &= CheckVoiceOver (LangCode.en);
		success &= CheckVoiceOver (LangCode.ru);
		success &= CheckVoiceOver (LangCode.de);
		success &= CheckVoiceOver (LangCode.fr);
		success &= CheckVoiceOver (LangCode.es);

		// Проверка изображения
		success &= (LoadTextureFromRes () != null);

		// Проверка звука
		if (isAnimalMakeSounds)
		{
			success &= (LoadAnimalSoundFromRes () != null);
		}

		return success;
	}

	public bool CheckVoiceOver (LangCode lang)
	{
		string path = GetAnimalNameResPath (lang);
		var t = Resources.Load (path, typeof (AudioClip)) as AudioClip;
		if (!t)
		{
			Debug.LogError ("VoiceOver, id:" + id + "  Lang:" + lang + "  path:" + path);
			return false;
		}

		return true;
	}
}

public class PuzzleLevels
{
	private const int FREE_CATEGORY_COUNT = 3;

	/// <summary>
	/// These defaults apply until SetCurrentCategory or other code replaces them.
	/// </summary>
	public static PuzzleCategory currentCategory = new PuzzleCategory ("pets", true);
	public static PuzzleInfo currentPuzzleInfo = new PuzzleInfo ("dog", "pets");

	const string DOC_NAME = "Puzzles Localization";
	const string SHEET_NAME = "Levels";

	public static List <PuzzleCategory> categories;
	public static Dictionary <string, List<PuzzleInfo>> levels;

	/// <summary>
	/// Runs once, before the first use of any static member, so the sheet is read at that moment.
	/// </summary>
	static PuzzleLevels ()
	{
		LoadLevels ();

		CheckLevels ();
	}

	public static void SetCurrentCategory (string categoryName)
	{
		foreach (var c in categories)
		{
			if (c.Name == categoryName)
			{
				currentCategory = c;
				return;
			}
		}

		// An unknown name gets a new free category that is not added to categories or levels.
		currentCategory = new PuzzleCategory (categoryName, true);
		Debug.LogError ("Category not found: " + categoryName);
	}

	public static PuzzleCategory FindCategoryByName (string categoryName)
	{
		foreach (var c in categories)
		{
			if (c.Name == categoryName)
			{
				return c;
			}
		}

		return null;
	}

	public static bool IsCategoryUnlocked (string categoryName)
	{
		var c = FindCategoryByName (categoryName);
		if (c != null)
		{
			return c.IsCategoryUnlocked ();
		}

		// An unknown category counts as locked.
		return false;
	}

	public static bool IsAllCategoriesPurchased ()
	{
		if (AppInfo.IsFullVersion)
		{
			return true;
		}

		foreach (var c in categories)
		{
			// Free categories never need a purchase.
			if (!c.IsFree && !c.IsPurchased)
			{
				return false;
			}
		}

		return true;
	}

	public static bool IsAnyCategoryPurchased ()
	{
		if (AppInfo.IsFullVersion)
		{
			return true;
		}
		
		foreach (var c in categories)
		{
			if (c.IsPurchased)
			{
				return true;
			}
		}

		return false;
	}

	public static List<PuzzleInfo> GetCurrentLevel ()
	{
		return levels [currentCategory.Name];
	}

	public static List<PuzzleInfo> GetPuzzleList (string category)
	{
		return levels [category];
	}

	public static PuzzleInfo GetNextPuzzleInfo ()
	{
		var list = GetCurrentLevel ();
		// The result is null when the current id is not in the list or is the last one.
		int idx = list.FindIndex (x => x.id == currentPuzzleInfo.id);
		if (idx >= 0 && idx + 1 < list.Count)
		{
			return list [idx + 1];
		}

		return null;
	}

	public static float GetCurrentPuzzlePosPercent ()
	{
		var list = GetCurrentLevel ();
		int idx = list.FindIndex (x => x.id == currentPuzzleInfo.id);
		if (list.Count > 1 && idx >= 0)
		{
			// Index 2 in a list of 5 gives 2 / 4 = 0.5, and a list with a single puzzle gives 0.
			return (float)idx / (list.Count - 1);
		}

		return 0;
	}

	public static int GetCurrentPuzzleIdx ()
	{
		var list = GetCurrentLevel ();
		return list.FindIndex (x => x.id == currentPuzzleInfo.id);
	}

	public static void LoadLevels ()
	{
		Debug.Log ("* PuzzleLevels.LoadLevels()");

		categories = new List<PuzzleCategory> ();
		levels = new Dictionary <string, List<PuzzleInfo>> ();

		// Reads from row 2 up to row 998 at most.
		for (int rowIdx = 2; rowIdx < 999; rowIdx++)
		{
			var range = new CellRange ("A" + rowIdx);
			// Indices used below are 1 for the category, 2 for the id and 4 to 6 for the license,
			// author and link.
			List<string> rowValues = API.GetList <string> (DOC_NAME, range, SHEET_NAME);

			// Empty rows are skipped, and a row with one or two values ends the loading.
			if (rowValues.Count == 0)
				continue;

			if (rowValues.Count >= 3)
			{
				string category = rowValues [1].Trim ();

				PuzzleInfo levelInfo = new PuzzleInfo (rowValues [2], category);
				levelInfo.LicenseInfo = new ImageLicenseInfo (GetValue (rowValues, 4), GetValue (rowValues, 5), GetValue (rowValues, 6));

				if (!levels.ContainsKey (category))
				{
					// Categories are counted as they are first seen, so the first three become
					// free.
					categories.Add (new PuzzleCategory (category, categories.Count < FREE_CATEGORY_COUNT));
					levels.Add (category, new List <PuzzleInfo> ());
				}

				levels [category].Add (levelInfo);
			}
			else
			{
				break;
			}
		}

		Debug.Log ("* PuzzleLists Loaded");
	}

	public static void CheckLevels ()
	{
		Debug.Log ("**** Levels Loaded ****");

		for (int i = 0; i < categories.Count; i++)
		{
			Debug.LogFormat ("Category {0} : {1}", i, categories [i]);
			var levelInfos = GetPuzzleList (categories [i].Name);
			for (int j = 0; j < levelInfos.Count; j++)
			{
				Debug.LogFormat (" {0}. {1}", j, levelInfos [j].id);
			}
		}
	}

	private static string GetValue (List<string> rowValues, int index)
	{
		// Cells missing at the end of a row become empty strings.
		return index < rowValues.Count ? rowValues [index] : string.Empty;
	}
}
