/*
 * Holds the current level number and moves between scenes from a level. It shows the level name,
 * sends the player through the "roadToLevel" scene to the next level (or to "Extreme Battle" after
 * level 12), reloads the scene on retry, and asks for confirmation through DisplayBox before going
 * back to "Main Scene".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class getLevelName : MonoBehaviour
{
    public int levelNumber;
    public Text levelText;
    // Start is called before the first frame update
    void Start()
    {   
        levelText = GameObject.Find("levelName").GetComponent<Text>();
        levelText.text = getFullLevelName();
    }

    public int getLevelNumber()
    {
        return levelNumber;
    }

    public int getNextLevelNumber()
    {
        return levelNumber + 1;
    }

    public string getFullLevelName()
    {
        // The name is split over two lines, for example "Level" then "4".
        return "Level" + System.Environment.NewLine + getLevelNumber().ToString();
    }

    public string getNextLevelName()
    {
        // Builds the name in the form used for roadToLevel.currentLevel, for example "Level-5"
        // from level 4.
        return "Level" + "-" + (getLevelNumber() + 1).ToString();
    }



    public void goToNextLevel()
    {   

        // Offers an ad only after even-numbered levels, and only when one is ready.
        if(getLevelNumber() % 2 == 0)
        {
            if(Advertisement.IsReady())
            {
                Advertisement.Show("video");
            }
        }

        roadToLevel.addingBombNumber = 0;

        // 12 is the level number that leads to the Extreme Battle, the same number
        // findEnemyGameObjects checks for.
        if(getLevelNumber() != 12)
        {
            roadToLevel.currentLevel = getNextLevelName();
            SceneManager.LoadScene("roadToLevel");
        }
        else
        {
            roadToLevel.currentLevel = "Extreme Battle";
            SceneManager.LoadScene("roadToLevel");
        }
        
    }

    public void Retry()
    {
        SceneManager.LoadScene(Application.loadedLevelName);
    }

    public void goToMainMenu()
    {
        
        FindObjectOfType<playAndPauseGame>().pauseGame();

        DisplayBox.ShowYesNoDisplayBox("Are you sure want to go main menu ?");

        
        StartCoroutine(waitUserTransactionToGoMainMenu());
    }

    IEnumerator waitUserTransactionToGoMainMenu()
    {
        // Waits for setTrue or setFalse on the shared dialog result.
        yield return new WaitUntil(() => DisplayBox.dialogResult > 0);
        if(DisplayBox.dialogResult == 1)
        {
            if(Advertisement.IsReady())
            {
                Advertisement.Show("video");
            }
            // Sets dialogResult back to 0 before the scene changes, because the static value
            // outlives the scene.
            DisplayBox.destroyDialog();
            roadToLevel.addingBombNumber = 0;
            
            SceneManager.LoadScene("Main Scene");
        }
        else
        {
            DisplayBox.destroyDialog();

            // Resumes only if the player is alive and enemies remain; otherwise the game stays
            // paused behind the win or game-over panel.
            if(FindObjectOfType<healthStatus>().health > 0  && FindObjectOfType<findEnemyGameObjects>().numberOfEnemyObjects > 0)
            {
                FindObjectOfType<playAndPauseGame>().ResumeGame();
            } 
        }
    }
}
