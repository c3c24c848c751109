using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's bombs: a tap drops one along the ray through the tap and destroys the enemy it hits.
/// </summary>
public class hitEnemy : MonoBehaviour
{
    public int bulletPieces;
    public int coinsPerEnemy = 10;
    public Text bulletText;

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0) && bulletPieces > 0)
        {
            bulletPieces--;
            RaycastHit hit;
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit) && hit.transform.gameObject.tag == "enemy")
            {
                // The enemy's station goes back to selectStation for the others.
                FindObjectOfType<selectStation>().addStation(hit.transform.GetComponent<getStationTarget>().stationIndex);
                Destroy(hit.transform.gameObject);
                FindObjectOfType<earnCoins>().coins += coinsPerEnemy;
            }
        }
        bulletText.text = bulletPieces.ToString();
    }
}
