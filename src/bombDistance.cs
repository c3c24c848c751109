/*
 * Makes an enemy bomb explode once it comes within 5 units of the main camera. It spawns the
 * "ExplosionMobile" prefab at the bomb's position, plays bombSound on that prefab's AudioSource,
 * takes healthStatus.decraeseHealth off the player's health, and destroys the bomb.
 */
using UnityEngine;

public class bombDistance : MonoBehaviour
{

    public float distance;
    GameObject explosion;
    public AudioClip bombSound;


    /// <summary>
    /// Destroy takes effect only at the end of the frame, so this flag keeps a bomb from doing
    /// damage more than once.
    /// </summary>
    bool isBomb = true;

    public void bombExplosion()
    {
        if(isBomb)
        {
        FindObjectOfType<showHealthCaution>().showHealthBar();
        FindObjectOfType<healthStatus>().health -= FindObjectOfType<healthStatus>().decraeseHealth;
        isBomb = false;
        }
    }

    // Update is called once per frame
    void LateUpdate()
    {
        // Checked in LateUpdate, after this frame's movement, so the distance uses the final
        // positions.
        distance = Vector3.Distance(gameObject.transform.position,Camera.main.transform.position);

        if(distance <= 5f)
        {
            explosion = (GameObject)Instantiate(Resources.Load("ExplosionMobile"));
            explosion.GetComponent<AudioSource>().clip = bombSound;
            explosion.GetComponent<AudioSource>().Play();
            explosion.transform.position = gameObject.transform.position;
            bombExplosion();
            Destroy(gameObject);
            
        }
        
    }
}
