using UnityEngine;

/// <summary>
/// Level HUD: counts the level timer down and opens the time-out pop-up when it runs out.
/// </summary>
public class GUIScreenSpace : MonoBehaviour
{
    public static GUIScreenSpace Instance;
    public float timer;
    public GameObject TimerPopup;
    public GameObject BoostersPanel;

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        if (timer <= 0f)
        {
            return;
        }

        timer -= Time.deltaTime;
        if (timer <= 0f)
        {
            timer = 0f;
            BadLogic.pause = true;
            Time.timeScale = 0f;
            TimerPopup.SetActive(true);
        }
    }

    public void ClickBoosters()
    {
        BoostersPanel.SetActive(true);
    }
}
