/*
 * Watches the player's remaining bombs, counted in hitEnemy.bulletPieces. Once they reach zero, a
 * 1.3 second countdown runs. When it ends, the game pauses and either offers a rewarded video
 * through the DisplayBox dialog, if an ad is ready, or ends the game. A finished video adds 7
 * bombs, resets the countdown and the one-shot flag, and resumes the game. A skipped or failed
 * video, a "No" answer or no ready ad calls gameOver, which shows the panel and adds the session's
 * coins to the stored score.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class checkBullet : MonoBehaviour
{

    public GameObject gameOverPanel;
    public Text gameOverReason;
    /// <summary>
    /// The grace period in seconds after the bombs run out, so a last bomb still in flight can land
    /// before the game decides.
    /// </summary>
    public float timer = 1.3f;
    public string placementId = "rewardedVideo";
    /// <summary>
    /// Keeps the ad offer from starting a second coroutine on later frames while the dialog is
    /// open.
    /// </summary>
    public bool oneTime = true;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
        if (FindObjectOfType<hitEnemy>().bulletPieces == 0 )
        {
            timer -= Time.deltaTime;

            if(timer < 0 && oneTime )
            {
                if (Advertisement.IsReady())
		        {
                    FindObjectOfType<playAndPauseGame>().pauseGame();
			        StartCoroutine("showDisplayDialog");
                    oneTime = false;        
		        }
                else
                {
                    FindObjectOfType<playAndPauseGame>().pauseGame();
                    // On this path oneTime stays true, and gameOver resets the timer to 1.3.
                    gameOver();
                }
            }
        }
    }

    IEnumerator showDisplayDialog()
    {
        // The offer is skipped when no enemy is left.
        if(GameObject.FindGameObjectsWithTag("enemy").Length > 0)
        {
            DisplayBox.ShowYesNoDisplayBox("Your Bombs have been finished.Don't worry watch a video get +7 bombs");
            Debug.Log("showDisplayCalled");
            // Blocks the coroutine until setTrue or setFalse sets the shared result.
            yield return new WaitUntil(() => DisplayBox.dialogResult > 0);
            if(DisplayBox.dialogResult == 1)
            {
                Debug.Log("Pressed Yes");
                ShowAd();
            }
            else
            {
                Debug.Log("Pressed No");
                gameOver();
            }
            // Removes the box and sets the result back to 0, so the next WaitUntil does not pass
            // at once.
            DisplayBox.destroyDialog();
        }
        
    }

    public void gameOver()
    {
        gameOverPanel.SetActive(true);
        gameOverReason.text ="Game Over! Your bombs have been finished" + System.Environment.NewLine + 
        "You earned " + FindObjectOfType<earnCoins>().coins.ToString() + " Gold";
        Debug.Log(FindObjectOfType<earnCoins>().coins.ToString());
        // Adds the coins earned in this session to the persisted Score.
        StoreUserInfo.updateScore(FindObjectOfType<earnCoins>().coins);
        gameOverReason.fontSize = 60;
        timer = 1.3f;

    }

    public void ShowAd()
	{
        Debug.Log("Reklam");
		// Advertisement.Show returns at once; the result comes later through HandleShowResult.
		var options = new ShowOptions {resultCallback = HandleShowResult};
		Advertisement.Show(placementId,options);
    }

    private void HandleShowResult(ShowResult result)
    {
	    // Only a finished video refills bombs; skipped or failed results end the game.
	    if(result == ShowResult.Finished)
	    {
	       FindObjectOfType<hitEnemy>().bulletPieces += 7;
            timer = 1.3f;
            oneTime = true;
            // Hides the game-over panel if it is showing before the game resumes.
            if(gameOverPanel.activeSelf == true)
            {
                gameOverPanel.SetActive(false);
            }
            FindObjectOfType<playAndPauseGame>().ResumeGame();
            
	    }
	    else if(result == ShowResult.Skipped)
	    {
	        Debug.LogWarning("Video was skipped - Do NOT reward the player");
	        gameOver();

	    }
	    else if(result == ShowResult.Failed)
	    {
	        Debug.LogError("Video failed to show");
	        gameOver();
	    }
    }
}
