/*
 * Drives the main menu's panels: main, level select, shop, loading and exit popup. Start picks
 * which panel opens from a one-shot "Menu" flag in PlayerPrefs. Update redraws the coin count and
 * the level locks every frame from PlayerPrefs. Level buttons write the chosen level to
 * PlayerPrefs and begin an async scene load. ConsoliAds screen logging, banners and interstitials
 * run alongside each panel change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class Menu_UIController : MonoBehaviour {



	public GameObject LevelPanel;
	public GameObject MenuPanel;
	public GameObject Loading;
    public GameObject Loading2;
	public GameObject ShopPanel;
	public Text Coins;
	AsyncOperation async =null;
	public GameObject[] Locks;
	int lock_no;

    public GameObject appExitPopUp;

	// Use this for initialization

	void Start () {
		


		// The flag is reset to 0 right away. The level panel then opens only on the first menu
		// load after the flag was set, and later loads show the main menu.
		if(PlayerPrefs.GetInt("Menu")== 1)
		{
			MenuPanel.SetActive(false);
			LevelPanel.SetActive(true);
			PlayerPrefs.SetInt("Menu", 0);
			ConsoliAds.Instance.LogScreen("LevelSelection");
		}

		else
		{
			ConsoliAds.Instance.LogScreen("MainMenu");
			MenuPanel.SetActive(true);
			LevelPanel.SetActive(false);
		}
		ConsoliAds.Instance.ShowBanner (1);

	}

	// Update is called once per frame
	void Update () {
		Coins.text = "" + PlayerPrefs.GetInt("Coins");
		Lock();
	}

	public void StartGame()
	{
		

		LevelPanel.SetActive(true);
		Loading2.SetActive (true);
		print("Selection Call");
		ConsoliAds.Instance.ShowInterstitial(1);
		ConsoliAds.Instance.LogScreen("LevelSelection");
		StartCoroutine(Wait()); 
	}

    /// <summary>
    /// Hides the second loading overlay seven seconds after StartGame shows it. Nothing else in the
    /// level panel waits for this.
    /// </summary>
    IEnumerator Wait()
    {
        yield return new WaitForSeconds(7f);
        Loading2.SetActive(false);
       
    }

	public void More()
	{
		Application.OpenURL("market://search?q=pub:" + Application.companyName);
	}


	public void RateUs()
	{
		Application.OpenURL("market://details?id=" + Application.identifier);
	}



	public void Shop()
	{
		ShopPanel.SetActive(true);
		MenuPanel.SetActive(false);
	}


	public void BackMenu()
	{
		print("Menu Call");
		ConsoliAds.Instance.ShowInterstitial (0);
		ConsoliAds.Instance.LogScreen("MainMenu");
		ShopPanel.SetActive(false);
		LevelPanel.SetActive(false);
		MenuPanel.SetActive(true);

	}

	public void Done()
	{
		ShopPanel.SetActive(false);
		LevelPanel.SetActive(true);
		MenuPanel.SetActive(false);

	}




	/// <summary>
	/// Loads the scene but keeps it from activating. Unity then holds the operation at about 90%
	/// until ActivateScene sets allowSceneActivation.
	/// </summary>
	IEnumerator load() {
		print ("In Starter");
		Debug.LogWarning("ASYNC LOAD STARTED - DO NOT EXIT PLAY MODE UNTIL SCENE LOADS... UNITY WILL CRASH");
		async = Application.LoadLevelAsync("Cartoon City2");
		async.allowSceneActivation = false;
		yield return async;
		// Scene is actually loaded but cannot be activated if allowSceneActivation (above) is false
		// Unity will freeze at 90% even when loaded
	}

	/// <summary>
	/// async is null until load has started, so this must be called after load has run.
	/// </summary>
	public void ActivateScene() {
		async.allowSceneActivation = true;
	}




	public void LevelSelected(int level)
	{
		// Level 1 is always playable. Any other level is playable only when its lock,
		// Locks[level-1], is inactive, and Lock() refreshes these locks every frame.
		if (level == 1 || Locks[level-1].activeSelf == false )
		{
			LevelPanel.SetActive(false);
			MenuPanel.SetActive(false);
			Loading.SetActive(true);
			print ("Loading2 Call");
			ConsoliAds.Instance.ShowInterstitial (2);
			ConsoliAds.Instance.HideBanner ();



			// Levels 1 to 9 keep their number and go to scene index 1 or 3, depending on the
			// Tutorial flag. Level 10 and above are renumbered from 1 for scene index 2. For
			// example, level 12 stores LevelSelect 3 and loads scene 2.
			if (level<10)
			{
				PlayerPrefs.SetInt("LevelSelect", level);
				if(PlayerPrefs.GetInt("Tutorial") !=1)
				{
					Application.LoadLevelAsync(3);

				}
				else
				{

					Application.LoadLevelAsync(1);
				}
			}
			else
			{
				PlayerPrefs.SetInt("LevelSelect", level-9);
				Application.LoadLevelAsync(2);
			}
		
			ConsoliAds.Instance.LogScreen ("Level" + level);
		}
	}

	public void Lock()
	{
		print("LevelsUnlocked = " + PlayerPrefs.GetInt("LevelsUnlocked"));
		lock_no = PlayerPrefs.GetInt("LevelsUnlocked");

		for (int b = 0; b < Locks.Length; b++) {
			
			// Lock b hides when b is at most the stored value. A stored value of 2 therefore
			// clears Locks[0] to Locks[2], which opens levels 1 to 3. Locks beyond that stay
			// shown.
			if(b <= lock_no)
			{
				Locks[b].SetActive(false);
			}
			else{

				Locks[b].SetActive(true);
			}
		}
	}
	void OnApplicationQuit ()
	{
		ConsoliAds.Instance.LogScreen ("Hero Survival Jungle Escape:Application ending after " + Time.time + " seconds");
	}
    /// <summary>
    /// The button's string argument picks the action. Strings other than the three handled cases do
    /// nothing.
    /// </summary>
    public void AppExitClicked (string senderParam)
    {
        switch (senderParam)
        {

            case "popup":
                if (ConsoliAds.Instance)
                    ConsoliAds.Instance.ShowInterstitial (8);
                appExitPopUp.SetActive (true);
                break;

            case "Yes":
                Application.Quit ();
                break;

            case "No":
                appExitPopUp.SetActive (false);
                break;
            default:
                break;
        }
    }
}
