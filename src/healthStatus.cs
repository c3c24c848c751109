using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's health; enemy bombs take decraeseHealth each, and at 0 the game is over.
/// </summary>
public class healthStatus : MonoBehaviour
{
    public int health = 100;
    public int decraeseHealth = 10;
    public Text healthText;
    public GameObject gameOverPanel;
    public Text gameOverReason;

    bool oneTime = true;

    // Update is called once per frame
    void Update()
    {
        healthText.text = health.ToString();

        if (health <= 0 && oneTime)
        {
            FindObjectOfType<playAndPauseGame>().pauseGame();
            gameOverPanel.SetActive(true);
            gameOverReason.text = "Game Over! Your health is finished" + System.Environment.NewLine +
            "You earned " + FindObjectOfType<earnCoins>().coins.ToString() + " Gold";
            StoreUserInfo.updateScore(FindObjectOfType<earnCoins>().coins);
            oneTime = false;
        }
    }
}
