/// <summary>
/// The full-screen ad types, and a flag for each that says its ad has closed.
/// </summary>
public static class AdsTypeAndDefaultSetting
{
    public const string Pause = "Pause", levelcomplete = "levelcomplete", Quit = "Quit", SettingBack = "SettingBack", LevelSelectionBack = "LevelSelectionBack";

    public static bool isPause, islevelcomplete, islevelFailed, isQuit, isSettingBack, isLevelSelectionBack;

    public static void ClassDefaultSetting()
    {
        isPause = islevelcomplete = islevelFailed = isQuit = isSettingBack = isLevelSelectionBack = false;
    }
}
