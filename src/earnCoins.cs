using UnityEngine;
using UnityEngine.UI;

public class earnCoins : MonoBehaviour
{

    public int coins;
    public Text coinsText;

    // Start is called before the first frame update
    void Start()
    {
        coinsText = GameObject.Find("coins").GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        // The label is refreshed every frame, so coins can be changed from anywhere.
        coinsText.text = coins.ToString();
    }
}
