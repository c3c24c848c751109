using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// The screen between levels: shows the level to play next and opens it.
/// </summary>
public class roadToLevel : MonoBehaviour
{
    public static string currentLevel;
    public static int addingBombNumber;
    public Text levelText;

    // Start is called before the first frame update
    void Start()
    {
        levelText.text = currentLevel;
    }

    public void goToLevel()
    {
        SceneManager.LoadScene(currentLevel);
    }
}
