/// <summary>
/// When the reward-video dialog is shown; RewardLevelUnlocker keeps it as an int that remote
/// settings can change.
/// </summary>
public enum ShowDialog { No, Yes, OnlyNewVersions }
