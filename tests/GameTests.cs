/*
 * Tests the time-out pop-up, buying time, ads, losing and the tutorial steps by playing frames
 * through the stub PlayerLoop. The stub's state is static, so the constructor puts back the time
 * scale, the pause flag, the screen size and the tutorial pref before it reloads the scene, which
 * sets each Instance again. Each test then plays seconds of frames and checks the scene's objects,
 * PlayerPrefs and the static flags.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

// The stand-in's state is static: each test puts back a running game, then loads the example's scene.
public class GameTests
{
    readonly List<GameObject> scene;

    public GameTests()
    {
        Time.timeScale = 1f;
        BadLogic.pause = false;
        Screen.width = 1920;
        Screen.height = 1080;
        // An empty value reads the same as a missing key, so the tutorial counts as unfinished.
        PlayerPrefs.SetString(SharedPreferences.isTutorialFinished, "");
        scene = Program.LoadScene();
    }

    GameObject Popup => GUIScreenSpace.Instance.TimerPopup;

    TutorialPowers Tutorial => TutorialPowers.Instance;

    string TutorialText => Tutorial.TutorialPop.transform.GetChild(0).GetComponent<Text>().text;

    TimePopup RunOutOfTime()
    {
        // 10.1 seconds is 505 frames, five past the 500 that the 10-second timer needs, so float
        // rounding can't leave it above zero.
        PlayerLoop.Play(scene, 10.1f);
        return Popup.GetComponent<TimePopup>();
    }

    [Theory]
    [InlineData("", true)]
    [InlineData("true", false)]
    public void TimerRunningOutStopsTheGameAndOpensThePopup(string onlyCoins, bool adShown)
    {
        // With the value "true" the ad button is expected to stay hidden; with an empty value it
        // is shown.
        PlayerPrefs.SetString("OnlyCoinsBtn", onlyCoins);
        PlayerLoop.Play(scene, 9.9f);
        Assert.False(Popup.activeSelf);

        TimePopup popup = RunOutOfTime();

        Assert.True(Popup.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(BadLogic.isTimerPopup);
        Assert.Equal(adShown, popup.AdBtn.activeSelf);
    }

    [Theory]
    [InlineData(30, 20, 39f, false)]
    [InlineData(5, 5, 0f, true)]
    public void BuyingAddsFortySecondsForTenCoins(int coins, int coinsLeft, float timerAfterOneSecond, bool stillOpen)
    {
        CoinManager.coin = coins;
        PlayerPrefs.SetInt("Coin", coins);

        RunOutOfTime().BuywithCoins();
        PlayerLoop.Play(scene, 1f);

        Assert.Equal(coinsLeft, CoinManager.coin);
        Assert.Equal(coinsLeft, PlayerPrefs.GetInt("Coin"));
        // Fifty frames of 0.02 add float error, so only three decimals are compared.
        Assert.Equal(timerAfterOneSecond, GUIScreenSpace.Instance.timer, 3);
        Assert.Equal(stillOpen, Popup.activeSelf);
        // Forty more seconds use up the bought time, so the pop-up flag is set again.
        PlayerLoop.Play(scene, 40f);
        Assert.True(BadLogic.isTimerPopup);
    }

    [Theory]
    [InlineData("1234567", ShowResult.Finished, 15f, false)]
    [InlineData("1234567", ShowResult.Skipped, 0f, true)]
    [InlineData("", ShowResult.Finished, 0f, true)]
    public void OnlyAFinishedAdAddsFifteenSeconds(string adId, ShowResult outcome, float timer, bool stillOpen)
    {
        GameData.Instance.kUnityAdID = adId;
        Advertisement.outcome = outcome;

        RunOutOfTime().WatchAd();

        Assert.Equal(timer, GUIScreenSpace.Instance.timer);
        Assert.Equal(stillOpen, Popup.activeSelf);
        Assert.Equal(stillOpen, BadLogic.pause);
    }

    [Fact]
    public void GivingUpResumesAndShowsTheLosePanel()
    {
        RunOutOfTime().CloseTimePopup();
        PlayerLoop.Play(scene, 1f);

        Assert.False(Popup.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(GUIManager.Instance.LosePanel.activeSelf);
    }

    [Theory]
    [InlineData(1920, 1080, -381, -296)]
    [InlineData(2048, 1536, -212, -282)]
    public void ShowingAStepPlacesItByDeviceAndFreezesAfterAMoment(int width, int height, float popX, float blackX)
    {
        Screen.width = width;
        Screen.height = height;

        Tutorial.ShowTutorial(2);

        Assert.True(Tutorial.TutorialPop.activeSelf);
        Assert.Equal("This is Powerup 01.", TutorialText);
        Assert.Equal(new Vector3(popX, -214, 0), Tutorial.TutorialPop.transform.localPosition);
        Assert.Equal(new Vector3(blackX, -5, 0), Tutorial.BlackImg.transform.localPosition);
        // The time scale is still 1 after 0.5 seconds and 0 after 0.7, so the freeze comes between
        // the two.
        PlayerLoop.Play(scene, 0.5f);
        Assert.Equal(1f, Time.timeScale);
        PlayerLoop.Play(scene, 0.2f);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(BadLogic.pause);
    }

    [Fact]
    public void TappingGoesThroughStepsTwoToFourThenFinishesForGood()
    {
        Tutorial.ShowTutorial(2);
        // A second of play first lets the step's freeze happen before the taps.
        PlayerLoop.Play(scene, 1f);
        Tutorial.ButtonClicked();
        Assert.Equal("This is Powerup 02.", TutorialText);
        Tutorial.ButtonClicked();
        Assert.Equal("This is Powerup 03.", TutorialText);
        Assert.Equal("", PlayerPrefs.GetString(SharedPreferences.isTutorialFinished));

        Tutorial.ButtonClicked();

        Assert.False(Tutorial.TutorialPop.activeSelf);
        Assert.Equal("true", PlayerPrefs.GetString(SharedPreferences.isTutorialFinished));
        PlayerLoop.Play(scene, 1f);
        Assert.Equal(1f, Time.timeScale);
        // Once the pref is "true", ShowTutorial no longer opens the pop-up.
        Tutorial.ShowTutorial(2);
        Assert.False(Tutorial.TutorialPop.activeSelf);
    }

    [Fact]
    public void TappingStepOneShowsTheBoostersAndFinishes()
    {
        Tutorial.ShowTutorial(1);
        Tutorial.ButtonClicked();

        Assert.False(Tutorial.TutorialPop.activeSelf);
        Assert.True(GUIScreenSpace.Instance.BoostersPanel.activeSelf);
        Assert.Equal("true", PlayerPrefs.GetString(SharedPreferences.isTutorialFinished));
    }
}
