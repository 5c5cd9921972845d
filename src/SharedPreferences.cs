/// <summary>
/// PlayerPrefs keys.
/// </summary>
public static class SharedPreferences
{
    public const string isTutorialFinished = "isTutorialFinished";
}
