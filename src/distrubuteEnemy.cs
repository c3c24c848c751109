/*
 * Runs the endless battle mode in waves. Start wires up the UI, loads the stored best battle score
 * and spawns the first wave. Update counts the objects tagged "enemy" each frame. When none are
 * left, it makes the next wave faster, adds bombs for the player, spawns the wave and flashes the
 * stage label. It also raises bestScore whenever the session's coins pass it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class distrubuteEnemy : MonoBehaviour
{
    
    public int bestScore;
    public int stage;
    public int enemyNumber;
    public Text enemyNumberText;
    public Text bestScoreText;
    public Text stageText;
    public GameObject stageStatus;
    /// <summary>
    /// Every enemy in a wave starts at this object's position.
    /// </summary>
    public GameObject departureStation;
    public float enemySpeed = 7f;
    public int initialEnemyNumber = 10;
    public int initialBombTimer = 3;

    /// <summary>
    /// Grows by 3 before each wave after the first, and the full amount is added to the player's
    /// bombs. Starting at 24, clearing the first wave adds 27, and clearing the next adds 30.
    /// </summary>
    public int initialBombNumber = 24;

    public float bombSpeed = 750f;

    public string[] aircraftModels = {"ARC-1","E45-1","F5-1","F15-1","SUN-1","U60-1"};

    // Start is called before the first frame update
    void Start()
    {

        enemyNumberText = GameObject.Find("numberOfEnemyText").GetComponent<Text>();
        departureStation = GameObject.Find("departureStation");
        stageText = GameObject.Find("stageText").GetComponent<Text>();
        bestScoreText = GameObject.Find("bestScoreText").GetComponent<Text>();
        stageText.text = "Stage " + stage.ToString();
        bestScore = StoreUserInfo.getBestScore();
        bestScoreText.text = bestScore.ToString();

        enemyCreator();
    }

    public void enemyCreator()
    {   
        // Start calls this, so a stage starting at 0 is shown as "Stage 1" for the first wave.
        stage++;
        stageText.text = "Stage " + stage.ToString();
        FindObjectOfType<healthStatus>().health = 100;

        for(int i=0;i<initialEnemyNumber;i++)
        {
            // Random.Range with int arguments excludes the upper bound, so the index runs from 0
            // to 5.
            GameObject enemy = (GameObject)Instantiate(Resources.Load(aircraftModels[Random.Range(0,aircraftModels.Length)]));
            enemy.GetComponent<dynamicEnemyAttack>().AbsoluteTimer = initialBombTimer;
            enemy.transform.position = departureStation.transform.position;
            enemy.GetComponent<dynamicEnemyAttack>().speed = enemySpeed;
            enemy.GetComponent<dynamicEnemyAttack>().bombSpeed = bombSpeed;
            // Spaces out each enemy's firing timer. With 10 enemies the first fires after 3
            // seconds and the last after 39.
            initialBombTimer += 4;
        }
    }

    public IEnumerator showStageStatus()
    {
        // Shows the label, hides it, shows it and hides it at 0.2 second steps, a blink of about
        // 0.6 seconds.
        stageStatus.SetActive(true);
        stageStatus.GetComponent<Text>().text = "STAGE " + stage.ToString();
        
        yield return new WaitForSeconds(0.2f);
        stageStatus.SetActive(false);
        yield return new WaitForSeconds(0.2f);
        stageStatus.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        stageStatus.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        enemyNumber = GameObject.FindGameObjectsWithTag("enemy").Length;
        enemyNumberText.text = enemyNumber.ToString();

        

        if(enemyNumber <= 0)
        {
            // The difficulty stays raised for the rest of the session, and each cleared wave adds
            // 2 to enemy speed and 50 to bomb force.
            enemySpeed += 2f;
            bombSpeed += 50f;
            initialBombNumber += 3;
            FindObjectOfType<hitEnemy>().bulletPieces += initialBombNumber;
            // Resets the stagger so the new wave starts at 3 seconds again.
            initialBombTimer = 3;
            enemyCreator();
            StartCoroutine("showStageStatus");
        }

        // Only the value in memory changes here; extremeBattleLevelInfo persists it when the
        // player leaves.
        if(FindObjectOfType<earnCoins>().coins > bestScore)
        {
            bestScore = FindObjectOfType<earnCoins>().coins;
            bestScoreText.text = bestScore.ToString();
        }
    }
}
