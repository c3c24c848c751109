using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands out the stations (Station1..N, tagged "station") so that no two enemies fly to the same one.
/// </summary>
public class selectStation : MonoBehaviour
{
    public List<int> freeStations = new List<int>();

    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < GameObject.FindGameObjectsWithTag("station").Length; i++)
        {
            freeStations.Add(i);
        }
    }

    public int popStation()
    {
        int index = freeStations[Random.Range(0, freeStations.Count)];
        freeStations.Remove(index);
        return index;
    }

    public void addStation(int index)
    {
        if (!freeStations.Contains(index))
        {
            freeStations.Add(index);
        }
    }
}
