/*
 * Handles goals scored in player 1's goal trigger. When the assigned ball enters, the trigger
 * slows the ball, raises and shows score1, flashes the goal image and starts a timed reset that
 * puts the ball back in play. When score1 reaches GoalsToWin and scoreVStime is 1, setScore1text
 * shows a win image, freezes time and shows the end screen and banner. In one-player games it may
 * also add coins scaled by difficulty and save the options.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GoalScript1 : MonoBehaviour
{
	public int score1;
	public GameObject ball;
	public GameObject P1Score;
	public Rigidbody ballR;
	public GameObject EndGameScreen;
	public GameObject YouWinImg;
	public GameObject P1WinsImg;
	public GameObject GoalImg;
	public GameObject CoinImage;
	public GameObject CoinText;

	void Start ()
	{
		score1 = 0;
		P1Score.GetComponent<Text> ().text = "0";
	}



	/// <summary>
	/// Turns the image on and off ten times in 0.1 s steps, so the flash lasts about two seconds of
	/// scaled time.
	/// </summary>
	IEnumerator GoalAnimation()
	{
		for (int i = 0; i < 10; i++)
		{
			GoalImg.SetActive (true);
			yield return new WaitForSeconds (0.1f);
			GoalImg.SetActive (false);
			yield return new WaitForSeconds (0.1f);
		}
	}



	void OnTriggerEnter(Collider collision)
	{
		if (collision.gameObject == ball)
		{
			// Turning the trigger off stops the ball from scoring again while it is still inside;
			// ResetBall turns it back on.
			GetComponent<Collider> ().enabled = false;
			ballR.velocity = new Vector3 (ballR.velocity.x * 0.3f, ballR.velocity.y, ballR.velocity.z * 0.3f);
			// Replaces the velocity with the scaled x part as upward speed: an x of 10 becomes 3,
			// giving (0, 3, 0).
			ballR.velocity =  new Vector3(0,ballR.velocity.x,0);
			score1++;
			setScore1text ();
			if (VolumeSingletonScript.gameoptions.VibrationSend == 1)
			{
				Handheld.Vibrate ();
			}
			GoalImg.GetComponent<RectTransform> ().rotation = Quaternion.Euler (0, 0, 0);
			StartCoroutine (GoalAnimation ());
			StartCoroutine (ResetBall ());
		}
	}



	IEnumerator ResetBall()
	{
		// WaitForSeconds runs on scaled time, so after a winning goal sets Time.timeScale to 0
		// this reset does not go on.
		yield return new WaitForSeconds (1.5f);
		ball.SetActive (false);
		yield return new WaitForSeconds (1.5f);
		ball.transform.rotation = Quaternion.identity;
		ball.GetComponent<Rigidbody> ().velocity = Vector3.zero;
		GetComponent<Collider> ().enabled = true;
		ball.transform.position = new Vector3 (0.25f, 1.073f, 9.9f);
		// The ball comes back only while the target is not yet reached, or always when scoreVStime
		// is 2.
		if (score1 < VolumeSingletonScript.gameoptions.GoalsToWin || VolumeSingletonScript.gameoptions.scoreVStime == 2)
		{
			ball.SetActive (true);
		}
	}



	public void setScore1text() 
	{
		P1Score.GetComponent<Text> ().text = "" + score1;
		if (score1 >= VolumeSingletonScript.gameoptions.GoalsToWin && VolumeSingletonScript.gameoptions.scoreVStime == 1)
		{
			if (VolumeSingletonScript.gameoptions.OneOrTwoPlayer == 2)
			{
				P1WinsImg.SetActive (true);
			}
			else
			{
				YouWinImg.SetActive (true);
				// Coins are given only while field 2 or field 3 is still locked; for example,
				// diffLevel 2 with score1 at 5 adds 15 and shows "+15".
				if (VolumeSingletonScript.gameoptions.Field2unlocked == false || VolumeSingletonScript.gameoptions.Field3unlocked == false)
				{
					if (VolumeSingletonScript.gameoptions.diffLevel == 1)
					{
						VolumeSingletonScript.gameoptions.coins = VolumeSingletonScript.gameoptions.coins + score1;
						CoinText.GetComponent<Text> ().text = "+" + score1;
					}
					else if (VolumeSingletonScript.gameoptions.diffLevel == 2)
					{
						VolumeSingletonScript.gameoptions.coins = VolumeSingletonScript.gameoptions.coins + score1 * 3;
						CoinText.GetComponent<Text> ().text = "+" + score1 * 3;
					}
					else if (VolumeSingletonScript.gameoptions.diffLevel == 3)
					{
						VolumeSingletonScript.gameoptions.coins = VolumeSingletonScript.gameoptions.coins + score1 * 5;
						CoinText.GetComponent<Text> ().text = "+" + score1 * 5;
					}
					VolumeSingletonScript.gameoptions.Save ();
					CoinImage.SetActive (true);
				}
			}
			Time.timeScale = 0;
			EndGameScreen.SetActive (true);
			GoogleMobileAdsScript.adinstance.ShowBanner ();
		}
	}
}
