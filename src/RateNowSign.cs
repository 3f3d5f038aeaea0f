using UnityEngine;

/// <summary>
/// The rate prompt's state, kept in PlayerPrefs: why the sign is on, and whether the review link
/// has been visited.
/// </summary>
public class RateNowSign
{
    public static string IsSignOnStatus
    {
        get { return PlayerPrefs.GetString("RateNowSignStatus", string.Empty); }
        set { PlayerPrefs.SetString("RateNowSignStatus", value); PlayerPrefs.Save(); }
    }

    public static bool IsReviewLinkVisited
    {
        get { return PlayerPrefs.GetInt("IsReviewLinkVisited", 0) != 0; }
        set { PlayerPrefs.SetInt("IsReviewLinkVisited", value ? 1 : 0); PlayerPrefs.Save(); }
    }

    public static void OnReviewLinkVisited()
    {
        IsReviewLinkVisited = true;
    }
}
