/*
 * Stores itself as Instance on Awake; click_UnPause clears the pause flag and restores time scale
 * 1, and OnLose shows LosePanel.
 */
using UnityEngine;

public class GUIManager : MonoBehaviour
{
    public static GUIManager Instance;
    public GameObject LosePanel;

    void Awake()
    {
        Instance = this;
    }

    public void click_UnPause()
    {
        BadLogic.pause = false;
        Time.timeScale = 1f;
    }

    public void OnLose()
    {
        LosePanel.SetActive(true);
    }
}
