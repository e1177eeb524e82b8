/*
 * Watches the ball each frame and, when it leaves the pitch or lodges behind a goal, puts it back
 * in play after a delay. Leaving past a side line restarts from that side line. Leaving past an
 * end line restarts in front of that goal. isOut blocks further restarts until the running
 * coroutine has reset the ball.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OutOfBounds : MonoBehaviour 
{
	public GameObject ball;
	private bool isOut;
	public Vector3 outCoords;
	public Rigidbody ballR;

	void Start()
	{
		isOut = false;
		outCoords = new Vector3(0f, 0f, 0f);
        // Kick-off launches the ball upward at 80 with a small random sideways drift.
        ballR.velocity = new Vector3(Random.Range (-1.0f, 1.0f), 80f, Random.Range (-1.0f, 1.0f));
	}

	void Update()
	{
		// Past x ±14.5 while also past z ±18.5 counts as over the end line. Example: x = 15, z =
		// 19 starts GoalKick, which places the ball at (0, 1.17, 14).
		if(ball.transform.position.x > 14.5f || ball.transform.position.x < -14.5f)
		{
			if (isOut == false)
			{
				isOut = true;
				outCoords = new Vector3(ball.transform.position.x , 10f, ball.transform.position.z);
				if (outCoords.z > 18.5f || outCoords.z < -18.5f)
				{
					StartCoroutine(GoalKick());
				}
				else 
				{
					StartCoroutine(BallOut()); //Back in
				}
			}
		}
        if(ball.transform.position.z > 21.5f || ball.transform.position.z < -21.5f)
		{
			if (isOut == false)
			{
				isOut = true;
				outCoords = new Vector3(ball.transform.position.x , 10f, ball.transform.position.z);
				StartCoroutine(GoalKick());
			}
		}
        // No isOut guard applies here, so a new StuckBehindGoal starts each frame the ball is in
        // the band, and each one rechecks after 3 seconds. spotA is the upper z bound and spotB
        // the lower. Place 1 returns the ball to z = -14, and place 2 to z = 14.
        if (ball.transform.position.x > -4f && ball.transform.position.x < 4f) 
        {
            if (ball.transform.position.z < -19f && ball.transform.position.z > -21f) 
            {
                StartCoroutine(StuckBehindGoal(-19f, -21f, 1));
            }
            if (ball.transform.position.z > 19f && ball.transform.position.z < 21f) 
            {
                StartCoroutine(StuckBehindGoal(21f, 19f, 2));
            }
        }
        // Fields other than 1 add the same check in bands at |x| 11.5 to 13.5, z 18.5 to 20.5.
        if (VolumeSingletonScript.gameoptions.FieldNumber != 1) 
        {
            if (ball.transform.position.x > -13.5f && ball.transform.position.x < -11.5f || ball.transform.position.x > 11.5f && ball.transform.position.x < 13.5f) 
            {
                if (ball.transform.position.z < -18.5f && ball.transform.position.z > -20.5f) 
                {
                    StartCoroutine(StuckBehindGoal(-18.5f, -20.5f, 1));
                }
                if (ball.transform.position.z > 18.5f && ball.transform.position.z < 20.5f) 
                {
                    StartCoroutine(StuckBehindGoal(20.5f, 18.5f, 2));
                }
            }
        }
	}

	IEnumerator BallOut()
	{
		yield return new WaitForSeconds (2.0f);
		ball.transform.rotation = Quaternion.identity;
		ballR.velocity = Vector3.zero;
		if (outCoords.x > 0)
		{
			// The ball is dropped just inside the side it left by, at the same z, rolling inward
			// at 1 unit per second.
			ball.transform.position = new Vector3(14.0f, 10f, outCoords.z);
            ballR.velocity = new Vector3(-1.0f, 0f, 0f);
		}
		else	
		{
			ball.transform.position = new Vector3(-14.0f, 10f, outCoords.z);
            ballR.velocity = new Vector3(1.0f, 0f, 0f);
		}
		isOut = false;
	}

	IEnumerator GoalKick()
	{
		yield return new WaitForSeconds(2.0f);
		ball.transform.rotation = Quaternion.identity;
		ballR.velocity = Vector3.zero;
		if (outCoords.z > 0)
		{
			ball.transform.position = new Vector3(0f, 1.17f, 14.0f);
		}
		else	
		{
			ball.transform.position = new Vector3(0f, 1.17f, -14.0f);
		}
		isOut = false;
	}
    IEnumerator StuckBehindGoal(float spotA, float spotB, int place)
    {
        yield return new WaitForSeconds(3);
        if(ball.transform.position.z < spotA && ball.transform.position.z > spotB)
        {
            ball.transform.rotation = Quaternion.identity;
		    ballR.velocity = Vector3.zero;
            if (place == 1)
            {
                ball.transform.position = new Vector3(0f, 1.17f, -14.0f);
            }
            if (place == 2)
            {
                ball.transform.position = new Vector3(0f, 1.17f, 14.0f);
            }
        }
	}
}
