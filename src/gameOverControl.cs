using UnityEngine;

public class gameOverControl : MonoBehaviour
{
    public GameObject gameOverPanel;
    public bool oneTime = true;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (gameOverPanel.activeSelf && oneTime)
        {
            if(FindObjectOfType<distrubuteEnemy>().bestScore > StoreUserInfo.getBestScore())
            {
                StoreUserInfo.updateBestScoreBattle(FindObjectOfType<distrubuteEnemy>().bestScore);
            }
            // Cleared even when no record is beaten, so the comparison and save run only once per
            // game over.
            oneTime = false;
        }
    }
}
