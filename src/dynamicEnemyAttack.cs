/*
 * Moves an enemy between the "Station1".."StationN" objects while it fires bombs at the main
 * camera on a repeating timer. The station it goes to next is handed out by
 * selectStation.popStation and is given back with addStation when the enemy arrives, so enemies
 * share the stations through that object. The chosen index is also stored in the getStationTarget
 * component on the same object.
 */
using UnityEngine;

public class dynamicEnemyAttack : MonoBehaviour
{
    public Transform[] targets;
    public int stations;
    public int goTargetIndex;

    public float timer;

    GameObject enemyBomb;
    public string enemyBombName ="enemyBomb";

    public float bombSpeed = 500f;
    public bool allow = true;
    public float speed = 20f;
    /// <summary>
    /// The firing interval in seconds; distrubuteEnemy sets it before Start copies it into timer.
    /// </summary>
    public float AbsoluteTimer = 1f;


    // Start is called before the first frame update
    void Start()
    {
        timer = AbsoluteTimer;

        // The count comes from the "station" tag while the lookups go by name, so the stations
        // must be named Station1 to StationN with no gaps.
        stations = GameObject.FindGameObjectsWithTag("station").Length;

        targets = new Transform[stations]; 

        for (int i =0 ; i< stations;i++)
        {
            targets[i] = GameObject.Find("Station" + (i+1).ToString()).transform;
        }
   
    }

     public void hitScreen()
   {
       enemyBomb = (GameObject)Instantiate(Resources.Load(enemyBombName));
       enemyBomb.transform.position = new Vector3(gameObject.transform.position.x,gameObject.transform.position.y - 0.3f,gameObject.transform.position.z);
       enemyBomb.transform.LookAt(Camera.main.transform);
       enemyBomb.GetComponent<Rigidbody>().AddForce(enemyBomb.transform.forward*(bombSpeed));
     
   }

    // Update is called once per frame
    void Update()
    {
        if(GameObject.FindGameObjectsWithTag("enemy").Length == 1)
        {
            // When only one enemy is left, the interval becomes 3 seconds. This takes effect when
            // timer is next reset after a shot.
            AbsoluteTimer = 3f;
        }

        timer -= Time.deltaTime;

        if(timer <= 0)
        {
            gameObject.transform.LookAt(Camera.main.transform);
            hitScreen();
            timer = AbsoluteTimer;
        }

        if(allow)
        {
            // The index is 0-based into targets, so index 0 is "Station1".
            goTargetIndex = FindObjectOfType<selectStation>().popStation();
            gameObject.GetComponent<getStationTarget>().stationIndex = goTargetIndex;
            allow = false;
        }


        // The maximum turn per frame is speed times the frame time in radians, so the enemy turns
        // faster as it flies faster.
        gameObject.transform.forward = Vector3.RotateTowards(transform.forward,
        targets[goTargetIndex].transform.position - transform.position,speed*Time.deltaTime,0.0f);
        gameObject.transform.position = Vector3.MoveTowards(transform.position,targets[goTargetIndex].transform.position,speed*Time.deltaTime);

        // An exact comparison is enough here because MoveTowards lands exactly on the target once
        // the remaining distance is less than one step.
        if(transform.position == targets[goTargetIndex].transform.position)
        {
            FindObjectOfType<selectStation>().addStation(goTargetIndex);
            allow = true;
        }
    }
}
