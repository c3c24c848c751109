using UnityEngine;

public class enemyMarker : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Only the first object tagged "enemy" is tracked; with no enemies left the marker stays as it is.
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("enemy");
        if (enemies.Length == 0) return;
        Vector3 screenPos = Camera.main.WorldToScreenPoint(enemies[0].transform.position);
        // Zeroing x and y keeps only the z part of the quaternion, so the marker turns in the
        // screen plane.
        Quaternion rot = Quaternion.LookRotation(transform.position - screenPos,Vector3.forward);
        rot.x = 0;
        rot.y = 0;
        transform.rotation = Quaternion.Slerp(transform.rotation, rot, 800f);
        
    }
}
