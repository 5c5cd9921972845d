/*
 * Pop-up that extends GUIScreenSpace's timer in one of two ways: paying 10 coins adds 40, and a
 * fully watched rewarded video adds 15. Closing it instead adds nothing and hands over to
 * GUIManager.OnLose. The coin and finished-ad paths both unpause through GUIManager, deactivate
 * the pop-up and clear BadLogic.isTimerPopup. WatchAd only starts the video; the reward arrives
 * later in AdCallbackHandler.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class TimePopup : MonoBehaviour {

    public GameObject AdBtn;

    void Awake()
    {
        if (Advertisement.isSupported)
        {
            Advertisement.Initialize(GameData.Instance.kUnityAdID, false);
        }
        else
        {
            Debug.Log("Platform not supported");
        }
    }

    void OnEnable()
    {
        // Raised on OnEnable and cleared on every exit path, including OnDisable, so the flag never
        // outlives the pop-up.
        BadLogic.isTimerPopup = true;

        // The ad button is hidden only when the stored string is exactly "true"; nothing here
        // shows it again.
        if (PlayerPrefs.GetString("OnlyCoinsBtn") == "true")
        {
            AdBtn.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update () {
		
	}

    public void BuywithCoins()
    {
        // With 12 coins the balance drops to 2 before UpCoin runs; with 9, only a log line is
        // written and the pop-up stays open.
        if (CoinManager.coin >= 10)
        {
            CoinManager.coin -= 10;
            CoinManager.UpCoin();
            GUIScreenSpace.Instance.timer += 40f;
            GUIManager.Instance.click_UnPause();
            this.gameObject.SetActive(false);
            BadLogic.isTimerPopup = false;
            PlayerPrefs.SetString("SecondTime", "true");
        }
        else
        {
            Debug.Log("You don't have enough Coins.");
        }
    }

    // CloseTimerPopup
    public void CloseTimePopup()
    {
        this.gameObject.SetActive(false);
        BadLogic.isTimerPopup = false;
        GUIManager.Instance.click_UnPause();
        // Closing adds no time, so this is the path that ends the round.
        GUIManager.Instance.OnLose();
    }

    public void WatchAd()
    {
        // Initialize runs again on every press, even where Awake found ads unsupported.
        Advertisement.Initialize(GameData.Instance.kUnityAdID, false);
        Debug.Log("Calling Rewarded Video");

        ShowOptions options = new ShowOptions();
        options.resultCallback = AdCallbackHandler;

        // When no video is ready, nothing happens at all and the pop-up stays open.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            Debug.Log("Rewarded Video Ready");
            PlayerPrefs.SetString("AdShown", "true");
            Advertisement.Show("rewardedVideo", options);
        }
    }

    void AdCallbackHandler(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("-- Ad Finished. Rewarding player...");
                GUIScreenSpace.Instance.timer += 15f;
                GUIManager.Instance.click_UnPause();
                this.gameObject.SetActive(false);
                BadLogic.isTimerPopup = false;
                break;
            // Skipped and Failed only log: click_UnPause is not called and the pop-up stays open
            // for another choice.
            case ShowResult.Skipped:
                Debug.Log("-- Ad Skipped");
                break;
            case ShowResult.Failed:
                Debug.Log("-- Ad failed");
                break;
        }
    }

    void OnDisable()
    {
        BadLogic.isTimerPopup = false;
    }
}
