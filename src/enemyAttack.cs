/*
 * Moves an enemy through five fixed stations handed out by selectStation, like dynamicEnemyAttack
 * but with no timer. An arrival at index 4, "Station5", is what makes it fire: it calls
 * hitToScreen.faceToScreen, which launches a bomb at the camera.
 */
using UnityEngine;
using UnityEngine.UI;

public class enemyAttack : MonoBehaviour
{
    public Transform[] targets;
    public int targetsCount;
    public int goTargetIndex;

    
    public bool allow = true;
    public float speed = 20f;

    // Start is called before the first frame update
    void Start()
    {
        // Requires all five "Station" objects to exist, or the transform access fails during
        // Start.
        targets = new Transform[5];
        targets[0] = GameObject.Find("Station1").transform;
        targets[1] = GameObject.Find("Station2").transform;
        targets[2] = GameObject.Find("Station3").transform;
        targets[3] = GameObject.Find("Station4").transform;
        targets[4] = GameObject.Find("Station5").transform;
        targetsCount = targets.Length;
    
    }

    // Update is called once per frame
    void Update()
    {

        if(allow)
        {
            goTargetIndex = FindObjectOfType<selectStation>().popStation();
            gameObject.GetComponent<getStationTarget>().stationIndex = goTargetIndex;
            allow = false;
        }
        

        gameObject.transform.forward = Vector3.RotateTowards(transform.forward,
        targets[goTargetIndex].transform.position - transform.position,speed*Time.deltaTime,0.0f);
        gameObject.transform.position = Vector3.MoveTowards(transform.position,targets[goTargetIndex].transform.position,speed*Time.deltaTime);

        if(transform.position == targets[goTargetIndex].transform.position)
        {
            if(goTargetIndex == 4)
            {
                // hitToScreen.hitScreen turns this component back on before the call returns, so
                // the enemy keeps moving after one shot.
                gameObject.GetComponent<enemyAttack>().enabled = false;
                gameObject.GetComponent<hitToScreen>().faceToScreen();
                
            }
            // Gives the station back before a new one is requested on the next frame.
            FindObjectOfType<selectStation>().addStation(goTargetIndex);
            allow = true;
        }

        

        
    }
}
