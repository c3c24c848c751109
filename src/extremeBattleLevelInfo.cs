/*
 * Handles leaving or retrying the endless battle scene. Leaving pauses the game and asks for
 * confirmation with DisplayBox. On "Yes", the coroutine adds the session's coins to the stored
 * score, saves the best battle score if it is higher, shows an ad if one is ready and loads "Main
 * Scene". On "No", it closes the dialog and resumes only while the fight is still going.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class extremeBattleLevelInfo : MonoBehaviour
{
    

    public void retryExtremeBattle()
    {
        // Reloads the scene that is currently loaded.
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
            StoreUserInfo.updateScore(FindObjectOfType<earnCoins>().coins);
            if(FindObjectOfType<distrubuteEnemy>().bestScore > StoreUserInfo.getBestScore())
            {
                StoreUserInfo.updateBestScoreBattle(FindObjectOfType<distrubuteEnemy>().bestScore);
            }

            if(Advertisement.IsReady())
            {
                Advertisement.Show("video");
            }

            // Clears the static bonus on roadToLevel, so no extra bombs carry over into the next
            // scene.
            roadToLevel.addingBombNumber = 0;
            DisplayBox.destroyDialog();
            SceneManager.LoadScene("Main Scene");
        }
        else
        {
            
            DisplayBox.destroyDialog();

            // Stays paused if the player has died or the wave is cleared, because the game is over
            // or between waves then.
            if(FindObjectOfType<healthStatus>().health > 0  && FindObjectOfType<distrubuteEnemy>().enemyNumber > 0)
            {
                FindObjectOfType<playAndPauseGame>().ResumeGame();
            } 
        }
    }

    
}
