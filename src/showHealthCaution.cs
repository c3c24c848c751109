using System.Collections;
using UnityEngine;

/// <summary>
/// Flashes the health caution for 1 s when an enemy bomb explodes.
/// </summary>
public class showHealthCaution : MonoBehaviour
{
    public GameObject caution;

    public void showHealthBar()
    {
        caution.SetActive(true);
        StartCoroutine(hideHealthBar());
    }

    IEnumerator hideHealthBar()
    {
        yield return new WaitForSeconds(1f);
        caution.SetActive(false);
    }
}
