/// <summary>
/// Game-wide flags shared by the pop-ups and the tutorial.
/// </summary>
public static class BadLogic
{
    public static bool isTimerPopup;
    public static bool pause;
}
