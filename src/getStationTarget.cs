/*
 * Holds the index of the station this enemy is heading to, written by enemyAttack and
 * dynamicEnemyAttack.
 */
using UnityEngine;

public class getStationTarget : MonoBehaviour
{
    public int stationIndex;
}
