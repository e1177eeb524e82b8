/*
 * Mirrors the player 1 goal for the other side. The ball entering this trigger raises score2,
 * flashes the goal image turned 180 degrees and resets the ball at z -9.9 instead of 9.9. When
 * score2 reaches GoalsToWin and scoreVStime is 1, setScore2text shows the player 2 win or lose
 * image, freezes time and shows the end screen and banner. The coin reward is then worked out from
 * the GoalScript1 score on GTrigger1, not from score2.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GoalScript2 : MonoBehaviour
{
	public int score2;
	public GameObject ball;
	public GameObject P2Score;
	public Rigidbody ballR;
	public GameObject EndGameScreen;
	public GameObject YouLoseImg;
	public GameObject P2WinsImg;
	public GameObject GoalImg;
	public GameObject CoinImage;
	public GameObject CoinText;
	/// <summary>
	/// Must carry a GoalScript1 component, since setScore2text reads its score1 to work out the
	/// coin reward.
	/// </summary>
	public GameObject GTrigger1;

	void Start ()
	{
		score2 = 0;
		P2Score.GetComponent<Text> ().text = "0";
	}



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
			// Turned off so the ball cannot score twice while inside the trigger; ResetBall turns
			// it on again.
			GetComponent<Collider> ().enabled = false;
			ballR.velocity = new Vector3 (ballR.velocity.x * 0.3f, ballR.velocity.y, ballR.velocity.z * 0.3f);
			// Upward speed becomes minus the scaled x part: an x of 10 becomes 3, giving (0, -3,
			// 0).
			ballR.velocity =  new Vector3(0,-ballR.velocity.x,0);
			score2++;
			setScore2text ();
			if (VolumeSingletonScript.gameoptions.VibrationSend == 1)
			{
				Handheld.Vibrate ();
			}
			// At 180 degrees the goal image faces the opposite way from the 0 degrees set by
			// GoalScript1.
			GoalImg.GetComponent<RectTransform> ().rotation = Quaternion.Euler (0, 0, 180);
			StartCoroutine (GoalAnimation ());
			StartCoroutine (ResetBall ());
		}
	}



	IEnumerator ResetBall()
	{
		yield return new WaitForSeconds (1.5f);
		ball.SetActive (false);
		yield return new WaitForSeconds (1.5f);
		ball.transform.rotation = Quaternion.identity;
		ball.GetComponent<Rigidbody> ().velocity = Vector3.zero;
		GetComponent<Collider> ().enabled = true;
		ball.transform.position = new Vector3 (-0.25f, 1.073f, -9.9f);
		// As in GoalScript1, the ball returns only below the target or when scoreVStime is 2.
		if (score2 < VolumeSingletonScript.gameoptions.GoalsToWin || VolumeSingletonScript.gameoptions.scoreVStime == 2)
		{
			ball.SetActive (true);
		}
	}



	public void setScore2text() 
	{
		P2Score.GetComponent<Text> ().text = "" + score2;
		if (score2 >= VolumeSingletonScript.gameoptions.GoalsToWin && VolumeSingletonScript.gameoptions.scoreVStime == 1)
		{
			if (VolumeSingletonScript.gameoptions.OneOrTwoPlayer == 2)
			{
				P2WinsImg.SetActive (true);
			}
			else
			{
				YouLoseImg.SetActive (true);
			}
			// This check sits outside the player-count branch, so it also runs in two-player
			// games; for example, diffLevel 3 with score1 at 4 adds 12 coins and shows "+12".
			if (VolumeSingletonScript.gameoptions.Field2unlocked == false || VolumeSingletonScript.gameoptions.Field3unlocked == false)
			{
				if (VolumeSingletonScript.gameoptions.diffLevel == 1)
				{
					VolumeSingletonScript.gameoptions.coins = VolumeSingletonScript.gameoptions.coins + GTrigger1.GetComponent<GoalScript1> ().score1;
					CoinText.GetComponent<Text> ().text = "+" + GTrigger1.GetComponent<GoalScript1> ().score1;
				}
				else if (VolumeSingletonScript.gameoptions.diffLevel == 2)
				{
					VolumeSingletonScript.gameoptions.coins = VolumeSingletonScript.gameoptions.coins + GTrigger1.GetComponent<GoalScript1> ().score1 * 2;
					CoinText.GetComponent<Text> ().text = "+" + GTrigger1.GetComponent<GoalScript1> ().score1 * 2;
				}
				else if (VolumeSingletonScript.gameoptions.diffLevel == 3)
				{
					VolumeSingletonScript.gameoptions.coins = VolumeSingletonScript.gameoptions.coins + GTrigger1.GetComponent<GoalScript1> ().score1 * 3;
					CoinText.GetComponent<Text> ().text = "+" + GTrigger1.GetComponent<GoalScript1> ().score1 * 3;
				}
				VolumeSingletonScript.gameoptions.Save ();
				CoinImage.SetActive (true);
			}
			// Freezing time here also holds the ResetBall coroutine, because its WaitForSeconds
			// runs on scaled time.
			Time.timeScale = 0;
			EndGameScreen.SetActive (true);
			GoogleMobileAdsScript.adinstance.ShowBanner ();
		}
	}
}
