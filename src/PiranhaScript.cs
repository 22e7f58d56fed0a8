/*
 * Plays a splash logo the first time the component wakes in a run. After the splash it switches to
 * the menu background and music.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PiranhaScript : MonoBehaviour {
	

	public Image Logo;
    /// <summary>
    /// Because this is static, it keeps its value across scene loads. Later loads therefore skip
    /// the splash.
    /// </summary>
    static bool GameStart = true;
	public GameObject BG,ParentObject,BGMainMenuSound;


	void Awake(){
        if (GameStart)
        {
            GameStart = false;
            // The logo starts fully transparent so that StartAnim can fade it in.
            Logo.CrossFadeAlpha(0.0f, 0.0f, false);
            StartCoroutine(StartAnim());
        }
        else
        {
            ParentObject.SetActive(false);
            BGMainMenuSound.SetActive(true);
            ConsoliAds.Instance.ShowInterstitial(0);
            // Checks every 0.4 seconds for a Chartboost interstitial. callChartAds stops the
            // repeat once one has been shown, and until then it asks Chartboost to cache one.
            InvokeRepeating("callChartAds", 0.1f, 0.4f);
        }
	}

    private void callChartAds()
    {
        if (ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default))
        { 
            ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
            CancelInvoke("callChartAds");
        }
        else
        {
            ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
        }
    }

	/// <summary>
	/// Timeline: wait 1 second, fade in over 3 seconds, hold until the fifth second passes, then
	/// fade out over 2 seconds. The splash parent is hidden after about 8 seconds in total.
	/// </summary>
	IEnumerator StartAnim ()
	{
        yield return new WaitForSeconds(1.0f);
        Logo.transform.localPosition = Vector3.zero;
        Logo.CrossFadeAlpha(1.0f, 3.0f, false);
        BG.GetComponent<Image>().CrossFadeAlpha(1.0f, 3.0f, false);
		yield return new WaitForSeconds(5.0f);
        ConsoliAds.Instance.ShowInterstitial(7);
		Logo.CrossFadeAlpha(0.0f, 2.0f, false);
		BG.GetComponent<Image>().CrossFadeAlpha(0.0f, 2.0f, false);
		   

		yield return new WaitForSeconds(2.0f);

		print("Start Main Menu");
		ParentObject.SetActive(false);
		BGMainMenuSound.SetActive (true);
	}
}
