using UnityEngine;

public class playAndPauseGame : MonoBehaviour
{
    // Scenes are loaded while paused (Retry, next level, main menu), so each one starts running.
    void Start()
    {
        ResumeGame();
    }

    public void pauseGame()
    {
        Time.timeScale = 0;
    }

    public void ResumeGame()
    {
        Time.timeScale = 1;
    }
}
