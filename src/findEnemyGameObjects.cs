/*
 * Tracks the enemies left in a normal level and rewards the player once they are all gone. The
 * first frame that finds no object tagged "enemy" starts one reward coroutine. Levels other than
 * 12 get a bonus of level times 11 plus 12 and unlock the next level, and level 12 gets level
 * times 37 plus 12 and a message about the Extreme Battle. Each coroutine adds coins plus bonus to
 * the stored score, writes the total into earnedCoins and shows the panel one second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class findEnemyGameObjects : MonoBehaviour
{
    public int numberOfEnemyObjects;

    public Text enemyNumberText;
    public GameObject panel;
    public Text earnedCoins;

    /// <summary>
    /// Makes sure the reward is given only once, even though the enemy count stays at zero on later
    /// frames.
    /// </summary>
    bool oneTimeCalled = true;

    // Start is called before the first frame update
    void Start()
    {
        numberOfEnemyObjects = GameObject.FindGameObjectsWithTag("enemy").Length;

        enemyNumberText.text = numberOfEnemyObjects.ToString();
    }


    IEnumerator showCongratsMessage()
    {
        // For example, level 3 gives 3 × 11 + 12 = 45 bonus coins.
        int bonusEarned = FindObjectOfType<getLevelName>().getLevelNumber() * 11 + 12;

        int earned = FindObjectOfType<earnCoins>().coins;

        int totalEarned = earned + bonusEarned;

        int userLevel = StoreUserInfo.unlockedLevel();

        // Raises the stored Level only if it is higher, so replaying an old level does not lower
        // it.
        if(FindObjectOfType<getLevelName>().getNextLevelNumber() > userLevel)
        {
            StoreUserInfo.updateLevel(FindObjectOfType<getLevelName>().getNextLevelNumber());
        }

        StoreUserInfo.updateScore(totalEarned);



        earnedCoins.text = "Total Earned Coins (with Bonus): " + totalEarned.ToString() + " Gold";

        yield return new WaitForSeconds(1f);
        panel.SetActive(true);

    }

    IEnumerator showLastLevelMessage()
    {
        // Level 12 gives 12 × 37 + 12 = 456 bonus coins. This path does not change the stored
        // Level.
        int bonusEarned = FindObjectOfType<getLevelName>().getLevelNumber() * 37 + 12;

        int earned = FindObjectOfType<earnCoins>().coins;

        int totalEarned = earned + bonusEarned;

        StoreUserInfo.updateScore(totalEarned);

        // Replaces the text of the panel's "Text" child with the completion message.
        panel.transform.Find("Text").gameObject.GetComponent<Text>().text = 
        "Awesome! You have completed all levels. Lets go to Extreme Battle";

        earnedCoins.text = "Total Earned Coins (with Bonus): " + totalEarned.ToString() + " Gold";

        yield return new WaitForSeconds(1f);
        panel.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {   
        numberOfEnemyObjects = GameObject.FindGameObjectsWithTag("enemy").Length;

        enemyNumberText.text = numberOfEnemyObjects.ToString();

        if(numberOfEnemyObjects == 0 && oneTimeCalled)
        {
            if(FindObjectOfType<getLevelName>().getLevelNumber() != 12)
            {
                StartCoroutine("showCongratsMessage");
            }

            else
            {
                StartCoroutine("showLastLevelMessage");
            }
            oneTimeCalled = false;
            
        }


        
    }
}
