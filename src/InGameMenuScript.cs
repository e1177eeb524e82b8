/*
 * Runs the pause menu. Pausing stops time and shows the banner, and resuming restores time and
 * hides it. Restart or quit loads a scene with time back at 1 and shows an interstitial.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class InGameMenuScript : MonoBehaviour
{
	public GameObject PauseMenu;

	void Start()
	{
		PauseMenu.SetActive (false);
		GoogleMobileAdsScript.adinstance.HideBanner ();
		GoogleMobileAdsScript.adinstance.ReqInter ();
	}

	public void OnPausePress()
	{
		Time.timeScale = 0;
		PauseMenu.SetActive (true);
		GoogleMobileAdsScript.adinstance.ShowBanner ();
	}

	public void OnResumePress()
	{
		Time.timeScale = 1;
		PauseMenu.SetActive (false);
		GoogleMobileAdsScript.adinstance.HideBanner ();
	}

	public void OnRestartPress()
	{
		// Time.timeScale is global and carries over to the loaded scene, so it is reset first.
		Time.timeScale = 1;
		SceneManager.LoadScene ("Field");
		PauseMenu.SetActive (false);
		GoogleMobileAdsScript.adinstance.HideBanner ();
		GoogleMobileAdsScript.adinstance.ShowInterstitial ();
	}

	public void OnQuitPress()
	{
		GoogleMobileAdsScript.adinstance.ShowInterstitial ();
		Time.timeScale = 1;
		SceneManager.LoadScene ("Menu");
	}
}
