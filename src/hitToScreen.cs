/*
 * Lets an enemy fire one bomb at the main camera. faceToScreen turns the enemy toward the camera
 * and calls hitScreen, which spawns "enemyBomb" 0.3 units below the enemy, aims it at the camera
 * and pushes it with a force of bombSpeed. hitScreen then turns this object's enemyAttack
 * component back on, which enemyAttack switches off just before calling faceToScreen.
 */
using UnityEngine;
using UnityEngine.UI;

public class hitToScreen : MonoBehaviour
{

    GameObject enemyBomb;
    public float bombSpeed = 200f;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void hitScreen()
   {
       enemyBomb = (GameObject)Instantiate(Resources.Load("enemyBomb"));
       enemyBomb.transform.position = new Vector3(gameObject.transform.position.x,gameObject.transform.position.y - 0.3f,gameObject.transform.position.z);
       enemyBomb.transform.LookAt(Camera.main.transform);
       enemyBomb.GetComponent<Rigidbody>().AddForce(enemyBomb.transform.forward*(bombSpeed));
       gameObject.GetComponent<enemyAttack>().enabled = true;
   }

   public void faceToScreen()
   {
       gameObject.transform.LookAt(Camera.main.transform);
       hitScreen();
   }
}
