/*
 * Plays an intro cutscene. Gameplay players and UI are hidden at start, then a timed coroutine
 * animates the cut camera and swaps the crashed plane for the wreck under fades. It restores
 * players and UI about 11.2 seconds after Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CutSceneManager : MonoBehaviour {

    public GameObject CutCamera,MainCam;
    public GameObject PlaneCrash,Planerack;
    public GameObject CutScene;
    public GameObject PainFade;
    public GameObject[] Player;
    public GameObject tempPlayer;
    public GameObject UIs;
    // Use this for initialization

    void Start () {
        UIs.SetActive(false);
        for (int i = 0; i < Player.Length; i++)
        {
            Player[i].SetActive(false);
        }
        // Started by string name, so this string must match the method name CutScene1.
        StartCoroutine("CutScene1");
    }
	
	// Update is called once per frame
	void Update () {
		
	}
    IEnumerator CutScene1()
    {
        yield return new WaitForSeconds(2.0f);
        CutCamera.GetComponent<Animator>().enabled = true;
        yield return new WaitForSeconds(4.0f);
        // Each transition spawns its own PainFade instance, two in total.
        Instantiate(PainFade);
        Destroy(PlaneCrash);
        Planerack.SetActive(true);
        tempPlayer.SetActive(true);
        yield return new WaitForSeconds(5.2f);
        Instantiate(PainFade);
        tempPlayer.SetActive(false);
        // Players return only after tempPlayer is hidden, at 2 + 4 + 5.2 = 11.2 seconds.
        for (int i = 0; i < Player.Length; i++)
        {
            Player[i].SetActive(true);
        }

        UIs.SetActive(true);
     }
}
