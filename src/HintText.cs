/*
 * Shows a random entry of Hintstxt in AssignedText every five seconds, making one pick per array
 * entry.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HintText : MonoBehaviour
{
    public string[] Hintstxt;
    public Text AssignedText;
    int hintIndex;
    void Start()
    {
        StartCoroutine(Hints());
    }


    // Update is called once per frame
    void Update()
    {

    }
    IEnumerator Hints()
    {
        // Picks can repeat, and once the loop ends the last hint stays; an empty array shows
        // nothing.
        for (int i = 0; i < Hintstxt.Length; i++)
        {
            hintIndex = Random.Range(0, Hintstxt.Length);
            AssignedText.text = Hintstxt[hintIndex];
            yield return new WaitForSeconds(5f);
        }
    }
}
