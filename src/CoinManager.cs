using UnityEngine;

/// <summary>
/// The player's coin balance, read from PlayerPrefs at start.
/// </summary>
public static class CoinManager
{
    public static int coin = PlayerPrefs.GetInt("Coin");

    public static void UpCoin()
    {
        PlayerPrefs.SetInt("Coin", coin);
    }
}
