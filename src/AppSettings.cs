/*
 * Static app settings stored through MyPP under fixed keys, each with a default and a nullable
 * static field passed to MyPP by ref. The purchase flag, puzzle complexity and hint-image flag
 * raise their UnityEvent only when a set changes the value. Music and keep-assembled are stored
 * without an event. SetDefault_KeepPuzzlesAssembled seeds keep-assembled only when PlayerPrefs has
 * no key for it yet.
 */
using UnityEngine;
using UnityEngine.Events;
public class AppSettings
{
    public static UnityEvent OnPurchasedChanged = new UnityEvent();
    public static UnityEvent OnShowHintImageChanged = new UnityEvent();
    public static UnityEvent OnComplexityChanged = new UnityEvent();

    public static bool UseParentalGate { get { return AdMan.ParentalGateLink; } }

    /// <summary>
    /// Stored as its int value (0, 1, 2) and read back by a cast; the default is puzzle_3x3.
    /// </summary>
    public enum PuzzleComplexities { puzzle_3x3 = 0, puzzle_4x4, puzzle_5x5 };

    static bool? isPurchased = null;
    public static bool IsPurchased
    {
        get { return MyPP.GetBoolValue("IsPurchased", ref isPurchased, false); }
        set
        {
            // Compares against the nullable field, not the getter: while that field is still null,
            // null != value is true, so the first set always writes and fires OnPurchasedChanged.
            if (isPurchased != value)
            {
                MyPP.SetBoolValue("IsPurchased", ref isPurchased, value);
                PurchaseStateChanged();
            }
        }
    }
    public static void PurchaseStateChanged()
    {
        OnPurchasedChanged.Invoke();
    }

    static int? puzzleComplexity = null;
    public static PuzzleComplexities PuzzleComplexity 
    {
        get { return (PuzzleComplexities)MyPP.GetIntValue("PuzzleComplexity", ref puzzleComplexity, (int)PuzzleComplexities.puzzle_3x3); }
        // Compares through the getter, so the stored value is read before deciding whether to
        // write and notify.
        set { if (PuzzleComplexity != value) { MyPP.SetIntValue("PuzzleComplexity", ref puzzleComplexity, (int)value); OnComplexityChanged.Invoke(); } }
    }

    static bool? showHintImage = null;
    public static bool ShowHintImage
    {
        get { return MyPP.GetBoolValue("ShowHintImage", ref showHintImage, true); }
        set { if (showHintImage != value) { MyPP.SetBoolValue("ShowHintImage", ref showHintImage, value); OnShowHintImageChanged.Invoke(); } }
    }

    static bool? musicOn = null;
    public static bool MusicOn
    {
        get { return MyPP.GetBoolValue("MusicOn", ref musicOn, true); }
        set { MyPP.SetBoolValue("MusicOn", ref musicOn, value); }
    }

    static bool? keepPuzzlesAssembled = null;
    public static bool KeepPuzzlesAssembled
    {
        get { return MyPP.GetBoolValue("KeepPuzzlesAssembled", ref keepPuzzlesAssembled, false); }
        set { MyPP.SetBoolValue("KeepPuzzlesAssembled", ref keepPuzzlesAssembled, value); }
    }

    public static void SetDefault_KeepPuzzlesAssembled(int value)
    {
        // Only a missing key is seeded: 0 gives false, 1 or more gives true, and a negative value
        // picks either one by a coin flip on Random.value.
        if (!PlayerPrefs.HasKey("KeepPuzzlesAssembled"))
        {
            if (value == 0)
                KeepPuzzlesAssembled = false;
            else if (value >= 1)
                KeepPuzzlesAssembled = true;
            else if (value < 0)
                KeepPuzzlesAssembled = Random.value > 0.5f;
        }
    }

}
