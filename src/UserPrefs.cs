/// <summary>
/// The player's settings and progress.
/// </summary>
public static class UserPrefs
{
    public static int currentEpisode = 1;
    public static int currentLevel = 1;
    // 0 wheel, 1 tilt, 2 buttons.
    public static int accelerometerFactor;
    // The highest unlocked level of each episode.
    public static int[] unlockLevelsArrays = { 1, 1, 1 };
    public static bool isTutorialShown, Record, RecordUsed, FirstTime, NoVideo, ShowReverseError;
    public static int mistakes;
}
