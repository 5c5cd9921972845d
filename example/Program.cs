// The start: plays Unity's part. It loads the scene, plays frames and turns typed commands into taps.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Set once by Main and read by Run and State; LoadScene builds its own local list of the same
    /// name, and only Main's assignment stores it here.
    /// </summary>
    static List<GameObject> scene;

    public static void Main(string[] args)
    {
        // Exactly two arguments give the screen width, then the height, set before the scene
        // loads; any other count keeps the stub's default size.
        if (args.Length == 2)
        {
            Screen.width = int.Parse(args[0]);
            Screen.height = int.Parse(args[1]);
        }
        scene = LoadScene();
        Console.WriteLine(State());
        // Each input line is one command and prints one reply; the loop ends when input ends and
        // ReadLine gives null.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Console.WriteLine(Run(line));
        }
    }

    // Builds the level with the fields that Unity's inspector sets, then runs Start before the first frame.
    public static List<GameObject> LoadScene()
    {
        var scene = new List<GameObject>();
        // Objects join the list in call order, which is the order PlayerLoop gives them frames; an
        // object made inactive here keeps the components added to it afterwards from waking until
        // it is activated.
        GameObject Add(string name, bool active)
        {
            var gameObject = new GameObject(name);
            gameObject.SetActive(active);
            scene.Add(gameObject);
            return gameObject;
        }

        Add("GameData", true).AddComponent<GameData>().kUnityAdID = "1234567";
        Add("GUIManager", true).AddComponent<GUIManager>().LosePanel = Add("LosePanel", false);
        GameObject popup = Add("TimePopup", false);
        popup.AddComponent<TimePopup>().AdBtn = Add("AdBtn", true);
        GUIScreenSpace screenSpace = Add("GUIScreenSpace", true).AddComponent<GUIScreenSpace>();
        // Ten seconds is 500 frames of PlayerLoop.FrameLength at time scale 1.
        screenSpace.timer = 10f;
        screenSpace.TimerPopup = popup;
        screenSpace.BoostersPanel = Add("BoostersPanel", false);
        TutorialPowers tutorial = Add("TutorialPowers", true).AddComponent<TutorialPowers>();
        tutorial.TutorialPop = Add("TutorialPop", false);
        // TutorialText is left out of the scene list, so it gets no frames and is reached only as
        // TutorialPop's first child.
        new GameObject("TutorialText").AddComponent<Text>().transform.SetParent(tutorial.TutorialPop.transform);
        tutorial.BlackImg = Add("BlackImg", false);
        // Zero seconds plays one frame with a deltaTime of 0, which runs Start without moving the
        // timer.
        PlayerLoop.Play(scene, 0f);
        return scene;
    }

    static string Run(string line)
    {
        // A blank line leaves no words, so FirstOrDefault gives null and falls to the
        // unknown-command reply.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        TimePopup popup = GUIScreenSpace.Instance.TimerPopup.GetComponent<TimePopup>();
        TutorialPowers tutorial = TutorialPowers.Instance;
        try
        {
            switch (words.FirstOrDefault())
            {
                case "wait":
                    // Invariant culture makes 0.5 parse the same under any locale; a missing
                    // number throws IndexOutOfRangeException, which is caught below.
                    PlayerLoop.Play(scene, float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "buy":
                    if (popup.gameObject.activeSelf) popup.BuywithCoins();
                    break;
                case "ad":
                    // The optional outcome is matched ignoring case and stays set for later ads;
                    // an unknown name throws ArgumentException.
                    if (words.Length > 1) Advertisement.outcome = Enum.Parse<ShowResult>(words[1], true);
                    if (popup.gameObject.activeSelf && popup.AdBtn.activeSelf) popup.WatchAd();
                    break;
                case "close":
                    if (popup.gameObject.activeSelf) popup.CloseTimePopup();
                    break;
                case "tutorial":
                    tutorial.ShowTutorial(int.Parse(words[1]));
                    break;
                case "tap":
                    if (tutorial.TutorialPop.activeSelf) tutorial.ButtonClicked();
                    break;
                default:
                    return "unknown command: " + line;
            }
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
        {
            return "bad argument: " + line;
        }
        return State();
    }

    static string State()
    {
        TutorialPowers tutorial = TutorialPowers.Instance;
        // The timer shows at most two decimals, so 10 prints as 10; active lists the names of
        // active scene objects in load order.
        return $"coins={CoinManager.coin} timer={GUIScreenSpace.Instance.timer:0.##} timeScale={Time.timeScale}"
            + $" active=[{string.Join(" ", scene.Where(gameObject => gameObject.activeSelf).Select(gameObject => gameObject.name))}]"
            + $" text=\"{tutorial.TutorialPop.transform.GetChild(0).GetComponent<Text>().text}\""
            + $" TutorialPop={tutorial.TutorialPop.transform.localPosition} BlackImg={tutorial.BlackImg.transform.localPosition}";
    }
}
