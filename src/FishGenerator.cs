/*
 * Spawns fish in waves of three, one at each of the first three spawn points, every five seconds.
 * Each wave's coroutine schedules the next one, and a static counter shared across instances ends
 * the cycle.
 */
using UnityEngine;
using System.Collections;

public class FishGenerator : MonoBehaviour
{
    public GameObject Fish;
    public GameObject[] SpawnPositions;
    public static int Maxfish = 0;
    // Use this for initialization
    void Start()
    {
        StartCoroutine(wait_to_Generate());
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void GeneratingFish()
    {
        // The counter rises by 3 only after this call returns. It takes 0, 3, … 21 across eight
        // waves, giving 24 fish, and then 24 fails the check.
        if (Maxfish < 23)
        {
            for (int i = 0; i < 3; i++)
            {
                Instantiate(Fish, SpawnPositions[i].transform.position, Quaternion.identity);
            }
            StartCoroutine(wait_to_Generate());
        }
    }

    IEnumerator wait_to_Generate()
    {
        yield return new WaitForSeconds(5f);
        GeneratingFish();
        Maxfish = Maxfish + 3;
    }

}
