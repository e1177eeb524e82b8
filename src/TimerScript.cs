/*
 * Counts down a match clock in timed mode, shows it as minutes and seconds, and ends the match
 * once when time runs out. At the end it compares the scores held by the two goal triggers and
 * shows a win, lose or draw image. In one-player games it may also add coins, scaled by
 * difficulty, and save them. It then hides the ball, freezes game time and shows the end screen
 * and a banner ad. Everything reads VolumeSingletonScript.gameoptions, so that object must already
 * exist when Start runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerScript : MonoBehaviour {

	public GameObject theTimer;
	public GameObject TimerText;
	/// <summary>
	/// Whole minutes left; seconds holds the fractional remainder of the current minute and wraps
	/// to 60 when it drops below zero.
	/// </summary>
	public float minutes;
	public float seconds;
	public bool timerStart;
	public GameObject GTrigger1;
	public GameObject GTrigger2;
	public GameObject Ball;
	public GameObject EndGameScreen;
	/// <summary>
	/// Lets the red colour be applied only once instead of every frame.
	/// </summary>
	bool colorchange;

	public GameObject YouWinImg;
	public GameObject P1WinsImg;
	public GameObject YouLoseImg;
	public GameObject P2WinsImg;
	public GameObject DrawImg;

	public GameObject CoinImage;
    public GameObject CoinText;

	/// <summary>
	/// Stops the end-of-match block from repeating, because Update keeps running after timeScale is
	/// set to 0.
	/// </summary>
	public bool runOnce;

	void Start () 
		{
			// A previous match ends with timeScale at 0, so it must be restored here or deltaTime
			// stays zero.
			Time.timeScale = 1;
			timerStart = false;
			colorchange = true;
			runOnce = false;

		// Only a scoreVStime of 2 starts the clock; any other value disables this component, so
		// Update never runs.
		if (VolumeSingletonScript.gameoptions.scoreVStime == 2)
			{
			theTimer.SetActive (true);
			minutes = VolumeSingletonScript.gameoptions.TimeTillEnd;
			// With TimeTillEnd 3 the clock starts at 3:01; after about a second, seconds goes
			// below zero and becomes 2 minutes with 60 seconds.
			seconds = 1f;
			timerStart = true;
			}
		else
			this.enabled = false;
		}

	void Update () 
		{
		if (timerStart)
			{
				seconds -= Time.deltaTime;
				if (seconds < 0) 
				{
					minutes -= 1;
					seconds = 60f;
				}
			// Turns red once minutes has reached 0 and 10 or fewer seconds remain.
			if (minutes <= 0 && seconds <= 10 && colorchange)
				{
					TimerText.GetComponent<Text> ().color = new Color (200, 0, 0, 1);
					colorchange = false;
				}
			}		


		// Floors both parts; for example, 0 minutes and 9.7 seconds displays as 0:09.
		string minuteString = Mathf.Floor (minutes).ToString ("0");
		string secondString = Mathf.Floor (seconds).ToString ("00");

		TimerText.GetComponent<Text> ().text = minuteString + ":" + secondString;


		// Fires when the display reaches 0:01 or 0:00.
		if (minutes <= 0 && seconds <= 1 && !runOnce)
			{
			runOnce = true;
				// The three comparisons are separate ifs, but only one of greater, less or equal
				// can be true, so exactly one result branch runs.
				if (GTrigger1.GetComponent<GoalScript1> ().score1 > GTrigger2.GetComponent<GoalScript2> ().score2)
				{
					if (VolumeSingletonScript.gameoptions.OneOrTwoPlayer == 2)
					P1WinsImg.SetActive (true);
					else
						{
						YouWinImg.SetActive (true);

						// Coins are given only while at least one of the two extra fields is still
						// locked.
						if (VolumeSingletonScript.gameoptions.Field2unlocked == false || VolumeSingletonScript.gameoptions.Field3unlocked == false)
						{
						// A win pays the player's goal count times 1, 3 or 5 for difficulty 1, 2
						// or 3; for example, 4 goals at level 2 gives +12. Any other level adds
						// nothing, but the game still saves and shows the coin image.
						if (VolumeSingletonScript.gameoptions.diffLevel == 1)
							{
							VolumeSingletonScript.gameoptions.coins += GTrigger1.GetComponent<GoalScript1> ().score1;
							CoinText.GetComponent<Text>().text = "+" + GTrigger1.GetComponent<GoalScript1>().score1.ToString();
							}
						if (VolumeSingletonScript.gameoptions.diffLevel == 2)
							{
							VolumeSingletonScript.gameoptions.coins += (GTrigger1.GetComponent<GoalScript1> ().score1) * 3;
							CoinText.GetComponent<Text>().text = "+" + ((GTrigger1.GetComponent<GoalScript1>().score1) * 3).ToString();
							}
						if (VolumeSingletonScript.gameoptions.diffLevel == 3)
							{
							VolumeSingletonScript.gameoptions.coins += (GTrigger1.GetComponent<GoalScript1> ().score1) * 5;
							CoinText.GetComponent<Text>().text = "+" + ((GTrigger1.GetComponent<GoalScript1>().score1) * 5).ToString();
							}
						// Writes to disk at once so the awarded coins survive a quit from the end
						// screen.
						VolumeSingletonScript.gameoptions.Save();
						CoinImage.SetActive (true);
						}
					}
				}
				if (GTrigger1.GetComponent<GoalScript1> ().score1 < GTrigger2.GetComponent<GoalScript2> ().score2)
				{
					if (VolumeSingletonScript.gameoptions.OneOrTwoPlayer == 2)
						P2WinsImg.SetActive (true);
					else
						{
						YouLoseImg.SetActive (true);

						if (VolumeSingletonScript.gameoptions.Field2unlocked == false || VolumeSingletonScript.gameoptions.Field3unlocked == false)
						{
						// A loss pays the player's goals times 1, 2 or 3, based on score1 alone
						// and not on the margin.
						if (VolumeSingletonScript.gameoptions.diffLevel == 1)
							{
							VolumeSingletonScript.gameoptions.coins += GTrigger1.GetComponent<GoalScript1> ().score1;
							CoinText.GetComponent<Text>().text = "+" + GTrigger1.GetComponent<GoalScript1>().score1.ToString();
							}
						if (VolumeSingletonScript.gameoptions.diffLevel == 2)
							{
							VolumeSingletonScript.gameoptions.coins += (GTrigger1.GetComponent<GoalScript1> ().score1) * 2;
							CoinText.GetComponent<Text>().text = "+" + ((GTrigger1.GetComponent<GoalScript1>().score1) * 2).ToString();
							}
						if (VolumeSingletonScript.gameoptions.diffLevel == 3)
							{
							VolumeSingletonScript.gameoptions.coins += (GTrigger1.GetComponent<GoalScript1> ().score1) * 3;
							CoinText.GetComponent<Text>().text = "+" + ((GTrigger1.GetComponent<GoalScript1>().score1) * 3).ToString();
							}
						VolumeSingletonScript.gameoptions.Save();
						CoinImage.SetActive (true);
						}
					}
				}
				if (GTrigger1.GetComponent<GoalScript1> ().score1 == GTrigger2.GetComponent<GoalScript2> ().score2)
					{
					DrawImg.SetActive (true);
						// The draw image appears in both modes, but coins, with the same
						// multipliers as a loss, are given only in one-player games.
						if (VolumeSingletonScript.gameoptions.OneOrTwoPlayer == 1)
							{
								if (VolumeSingletonScript.gameoptions.Field2unlocked == false || VolumeSingletonScript.gameoptions.Field3unlocked == false)
								{
									if (VolumeSingletonScript.gameoptions.diffLevel == 1)
									{
									VolumeSingletonScript.gameoptions.coins += GTrigger1.GetComponent<GoalScript1> ().score1;
									CoinText.GetComponent<Text>().text = "+" + GTrigger1.GetComponent<GoalScript1>().score1.ToString();
									}
								if (VolumeSingletonScript.gameoptions.diffLevel == 2)
									{
									VolumeSingletonScript.gameoptions.coins += (GTrigger1.GetComponent<GoalScript1> ().score1) * 2;
									CoinText.GetComponent<Text>().text = "+" + ((GTrigger1.GetComponent<GoalScript1>().score1) * 2).ToString();
									}
								if (VolumeSingletonScript.gameoptions.diffLevel == 3)
									{
									VolumeSingletonScript.gameoptions.coins += (GTrigger1.GetComponent<GoalScript1> ().score1) * 3;
									CoinText.GetComponent<Text>().text = "+" + ((GTrigger1.GetComponent<GoalScript1>().score1) * 3).ToString();
									}
								VolumeSingletonScript.gameoptions.Save();
								CoinImage.SetActive (true);
								}
							}
					}
			Ball.SetActive (false);
			// With timeScale at 0, deltaTime becomes zero, which also stops the countdown above.
			Time.timeScale = 0;
			EndGameScreen.SetActive (true);
			// Requires GoogleMobileAdsScript.adinstance to be set before the match ends.
			GoogleMobileAdsScript.adinstance.ShowBanner ();
			}
		}
	}
