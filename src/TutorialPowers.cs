/*
 * Drives a four-step tutorial overlay. ShowTutorial stores the step id, and GetPositionAndText
 * places the dark image and text pop-up for that step and returns the text. EnableAllCoroutine
 * then shows both and, 0.6 seconds later, freezes the game with BadLogic.pause and a time scale of
 * zero. ButtonClicked hides the overlay and advances: steps 2 and 3 chain to the next step, while
 * steps 1 and 4 store the finished flag. Once that flag reads "true", ShowTutorial returns at
 * once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TutorialPowers : MonoBehaviour
{
    /// <summary>
    /// Overwritten in Awake, so it points at the last awakened component.
    /// </summary>
    public static TutorialPowers Instance;
    public GameObject TutorialPop;
    public GameObject BlackImg;
    Vector3 TutorialPop_Pos;
    Vector3 BlackImg_Pos;
    int TutorialID;
    /// <summary>
    /// Static; true from EnableAll until DisableAll, and reset to false in Awake.
    /// </summary>
    public static bool isTutorialActive;

    private void Awake()
    {
        Instance = this;
        isTutorialActive = false;
    }

    // Use this for initialization
    void Start()
    {
        TutorialID = 0;
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Positioning is a side effect, so calling this is what moves the overlay. Ids outside 1–4
    /// return "Tutorial." and reuse the last stored positions (zero vectors before any step ran)
    /// and the current scale.
    /// </summary>
    string GetPositionAndText()
    {
        string text = "Tutorial.";
        switch (TutorialID)
        {
            case 1:
                {
                    text = "Lets try some power up to improve your power or destroy all";
                    // Only the exact string "ipad" selects the first set of coordinates; any other
                    // result uses the second.
                    if (DeviceType.CheckDeviceType() == "ipad")
                    {
                        BlackImg_Pos = new Vector3(440, 208, 0);
                    }
                    else
                    {
                        BlackImg_Pos = new Vector3(592, 188, 0);
                    }

                    TutorialPop_Pos = new Vector3(0, 0, 0);
                    // Restores full scale, since steps 2–4 squash the pop-up's height to 0.8.
                    TutorialPop.transform.localScale = new Vector3(1, 1, 1);
                }
                break;
            case 2:
                {
                    text = "This is Powerup 01.";
                    if (DeviceType.CheckDeviceType() == "ipad")
                    {
                        BlackImg_Pos = new Vector3(-282, -5, 0);
                        TutorialPop_Pos = new Vector3(-212, -214, 0);
                        TutorialPop.transform.localScale = new Vector3(1, 0.8f, 1);
                    }
                    else
                    {
                        BlackImg_Pos = new Vector3(-296, -5, 0);
                        TutorialPop_Pos = new Vector3(-381, -214, 0);
                        TutorialPop.transform.localScale = new Vector3(1, 0.8f, 1);
                    }
                }
                break;
            case 3:
                {
                    text = "This is Powerup 02.";
                    if (DeviceType.CheckDeviceType() == "ipad")
                    {
                        // Steps 3 and 4 put the dark image at the same spot on both device types;
                        // only the pop-up's x differs, -212 versus -381.
                        BlackImg_Pos = new Vector3(21, -5, 0);
                        TutorialPop_Pos = new Vector3(-212, -214, 0);
                        TutorialPop.transform.localScale = new Vector3(1, 0.8f, 1);
                    }
                    else
                    {
                        BlackImg_Pos = new Vector3(21, -5, 0);
                        TutorialPop_Pos = new Vector3(-381, -214, 0);
                        TutorialPop.transform.localScale = new Vector3(1, 0.8f, 1);
                    }
                }
                break;
            case 4:
                {
                    text = "This is Powerup 03.";
                    if (DeviceType.CheckDeviceType() == "ipad")
                    {
                        BlackImg_Pos = new Vector3(317, -5, 0);
                        TutorialPop_Pos = new Vector3(-212, -214, 0);
                        TutorialPop.transform.localScale = new Vector3(1, 0.8f, 1);
                    }
                    else
                    {
                        BlackImg_Pos = new Vector3(317, -5, 0);
                        TutorialPop_Pos = new Vector3(-381, -214, 0);
                        TutorialPop.transform.localScale = new Vector3(1, 0.8f, 1);
                    }
                }
                break;
        }

        TutorialPop.transform.localPosition = TutorialPop_Pos;
        BlackImg.transform.localPosition = BlackImg_Pos;
        return text;
    }

    /// <summary>
    /// Show tutorial with delay to update the position
    /// </summary>
    /// <param name="id">ID</param>
    public void ShowTutorial(int id)
    {
        if (PlayerPrefs.GetString(SharedPreferences.isTutorialFinished) == "true")
        {
            return;
        }

        TutorialID = id;
        // Text and positions are applied before the coroutine activates the overlay, so it first
        // appears already in place.
        TutorialPop.transform.GetChild(0).GetComponent<Text>().text = GetPositionAndText();
        StartCoroutine(EnableAllCoroutine());
    }

    IEnumerator ShowTutorialWithDelay(int id)
    {
        // WaitForSeconds counts scaled time, so this delay cannot finish while the time scale is
        // zero.
        yield return new WaitForSeconds(2f);
        ShowTutorial(id);
    }

    void DisableAll()
    {
        BlackImg.SetActive(false);
        TutorialPop.SetActive(false);
        isTutorialActive = false;
    }

    void EnableAll()
    {
        BlackImg.SetActive(true);
        TutorialPop.SetActive(true);
        isTutorialActive = true;
    }

    IEnumerator EnableAllCoroutine()
    {
        EnableAll();
        // Scaled time again. When step 2 chains to 3, time is already frozen, so this wait stalls;
        // the earlier pause stays in force in the meantime.
        yield return new WaitForSeconds(0.6f);
        BadLogic.pause = true;
        Time.timeScale = 0f;
    }

    /// <summary>
    /// Click button from tutorial
    /// </summary>
    public void ButtonClicked()
    {
        // Hides the guide; step 4 resumes play, else ClickBoosters or the next step keeps the pause.
        DisableAll();

        switch (TutorialID)
        {
            case 1:
                {
                    // After this step the finished flag makes every later ShowTutorial call return
                    // immediately.
                    GUIScreenSpace.Instance.ClickBoosters();
                    PlayerPrefs.SetString(SharedPreferences.isTutorialFinished, "true");
                }
                break;
            case 2:
                {
                    Debug.LogError("Tutorial 2 is Pressed.");
                    ShowTutorial(3);
                }
                break;
            case 3:
                {
                    Debug.LogError("Tutorial 3 is Pressed.");
                    ShowTutorial(4);
                }
                break;
            case 4:
                {
                    PlayerPrefs.SetString(SharedPreferences.isTutorialFinished, "true");
                    // Cancels the stalled EnableAllCoroutine for step 4, which is still waiting
                    // under frozen time, so it cannot freeze the game again after click_UnPause.
                    StopAllCoroutines();
                    GUIManager.Instance.click_UnPause();
                }
                break;
        }
    }
}
