using UnityEngine;

/// <summary>
/// Ends a level: shows the complete or fail panel, or returns to the menu. The scene holds it on an
/// object named "UIController".
/// </summary>
public class UIController : MonoBehaviour
{
    public GameObject CompletePanel, FailPanel;

    public void GameComplete()
    {
        CompletePanel.SetActive(true);
        // Menu_UIController opens every lock up to index LevelsUnlocked, so the level after the
        // one played opens.
        if (PlayerPrefs.GetInt("LevelsUnlocked") < PlayerPrefs.GetInt("LevelSelect"))
            PlayerPrefs.SetInt("LevelsUnlocked", PlayerPrefs.GetInt("LevelSelect"));
    }

    public void GameFail()
    {
        FailPanel.SetActive(true);
    }

    public void Home()
    {
        // Menu 1 makes the menu open on level selection.
        PlayerPrefs.SetInt("Menu", 1);
        Application.LoadLevelAsync(0);
    }
}
