/*
 * Exposes the scene's ad ID through Instance, which Awake sets.
 */
using UnityEngine;

public class GameData : MonoBehaviour
{
    public static GameData Instance;
    public string kUnityAdID;

    void Awake()
    {
        Instance = this;
    }
}
