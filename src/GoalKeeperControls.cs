using UnityEngine;
using UnityEngine.UI;
using CnControls;

/// <summary>
/// Drag-driven control of both goalkeepers: vertical finger movement slides a keeper along z,
/// horizontal movement turns it about z, each within fixed limits.
/// </summary>
public class GoalKeeperControls : MonoBehaviour
{
	/// <summary>
	/// Set in Start to the last instance that started, so only one instance per scene is expected.
	/// </summary>
	public static GoalKeeperControls GKCS;
	public Camera mainCamera;
	public bool Button1Touched;
	public bool Button2Touched;
	public GameObject GoalKeeper01;
	public GameObject GoalKeeper02;

	public float Xnew1;
	public float Ynew1;
	public float Xnew2;
	public float Ynew2;
	public float Xinitial1;
	public float Yinitial1;
	public float Xinitial2;
	public float Yinitial2;
	public int j1;
	public int j2;
	public bool Initiated1;
	public bool Initiated2;
	public float minTouchY;
	public float maxTouchY;
	public AudioClip GKFImpactSfx;
	public AudioSource GKFImpactAudio;
	public float ImpactVolume = 1.0f;

	public GameObject ButtonImageAI;

	void Start ()
	{
		j1 = 0;
		j2 = 0;

		GKCS = this;

		// In one-player mode the second control image is hidden.
		if (VolumeSingletonScript.gameoptions.OneOrTwoPlayer == 1)
		{
			ButtonImageAI.SetActive (false);
		}
	}

	void Update ()
	{
		//If the user presses button 1 (and a finger is on the screen):
		if (Button1Touched == true && Input.touchCount > 0)
		{
			// With several fingers down, button 1 follows the lowest touch on screen, so each
			// player's finger is picked by screen half rather than by touch order.
			if (Input.touchCount > 1)
			{
				minTouchY = Input.GetTouch (0).position.y;
				j1 = 0;
				for (int i = 1; i < Input.touchCount; i++)
				{
					if (Input.GetTouch (i).position.y < minTouchY)
					{
						j1 = i;
						minTouchY = Input.GetTouch (i).position.y;
					}
				}
			}

			else
			{
				// With one touch this is index 0; with no touches this block is skipped.
				j1 = Input.touchCount - 1;
			}


			// Initiated1 is cleared on each press, so the first frame records the start point and
			// produces a zero delta instead of a jump.
			if (Initiated1 == false)
			{
				Xinitial1 = Input.GetTouch (j1).position.x;
				Yinitial1 = Input.GetTouch (j1).position.y;
				Initiated1 = true;
			}

			// Deltas are per frame, because the start point is overwritten with the current touch
			// at the end of this block.
			Xnew1 = Input.GetTouch (j1).position.x - Xinitial1;
			Ynew1 = Input.GetTouch (j1).position.y - Yinitial1;

			//Limit the movement of the Goal Keeper 1 when going forward and backwards.
			if (GoalKeeper01.transform.position.z + (Ynew1 / 20) > -16.5f && GoalKeeper01.transform.position.z + (Ynew1 / 20) < -14)//If the joysticks next position in the z axis is between -16.5 and -14, it means that the player will not be out of the field, so there's no reason to limit the movement.
			{
				GoalKeeper01.transform.position = new Vector3 (GoalKeeper01.transform.position.x, GoalKeeper01.transform.position.y, GoalKeeper01.transform.position.z + (Ynew1 / 20));//If the joysticks position in the z axis is between -16.5 and -14, the joysticks movement in the z axis will enter in effect.
			}

			//Conditioning states that reset movements to default values in case future positions on the z axis, after movement, are either higher or lower than default values.
			else if (GoalKeeper01.transform.position.z + (Ynew1 / 20) < -16.5f)
			{
				// Snaps to just inside -16.5 only when not already within 0.05 of it, so a held
				// push past the edge does not rewrite the position every frame.
				if (GoalKeeper01.transform.position.z > -16.450)//This conditioning is primarily here to prevent jaggedness at the edges of the z axis movement.
				{
					GoalKeeper01.transform.position = new Vector3 (GoalKeeper01.transform.position.x, GoalKeeper01.transform.position.y, -16.49f);
				}
			}
			else if (GoalKeeper01.transform.position.z + (Ynew1 / 20) > -14)
			{
				if (GoalKeeper01.transform.position.z < -14.050)//This conditioning is primarily here to prevent jaggedness at the edges of the z axis movement.
				{
					GoalKeeper01.transform.position = new Vector3 (GoalKeeper01.transform.position.x, GoalKeeper01.transform.position.y, -14.01f);
				}
			}


			//Limit the Goal keeper movement when rotating.
			if (GoalKeeper01.transform.eulerAngles.z - Xnew1 > 90 && GoalKeeper01.transform.eulerAngles.z - Xnew1 < 270)//If the joysticks next position on the z axis is between 90 and 270, it will not go outside the desired boundaries, so there's no reason to limit the movement.
			{
				GoalKeeper01.transform.rotation = Quaternion.Euler(0, 0, GoalKeeper01.transform.eulerAngles.z - Xnew1);//If the joysticks position in the z axis is between 90 and 270, the joysticks movement in the z axis will enter in effect.
			}

			else if (GoalKeeper01.transform.eulerAngles.z - Xnew1 < 90)
			{
				// Only plays the impact sound and snaps when arriving at the limit, not while
				// already resting on it.
				if (GoalKeeper01.transform.eulerAngles.z > 90.050f)//This conditioning is primarily here to reduce jaggedness around the edges of the z axis movement.
				{
					// Volume scales with drag speed, e.g. a 50 px drag in one frame gives 0.5; the
					// sign is flipped on the other limit so the value stays positive.
					ImpactVolume = Xnew1 / 100;
					GKFImpactAudio.PlayOneShot (GKFImpactSfx, ImpactVolume);
					GoalKeeper01.transform.rotation = Quaternion.Euler(0, 0, 90.01f);
				}
			}
			else if (GoalKeeper01.transform.eulerAngles.z - Xnew1 > 270)
			{
				if (GoalKeeper01.transform.eulerAngles.z < 269.950f)//This conditioning is primarily here to reduce jaggedness around the edges of the z axis movement.
				{
					ImpactVolume = - Xnew1 / 100;
					GKFImpactAudio.PlayOneShot (GKFImpactSfx, ImpactVolume);
					GoalKeeper01.transform.rotation = Quaternion.Euler(0, 0, 269.99f);
				}
			}

			//Saving the finger position in the Xinitial and Yinitial variables.
			Xinitial1 = Input.GetTouch (j1).position.x;
			Yinitial1 = Input.GetTouch (j1).position.y;
		}

		//If the user presses button 2 (for two player games, and a finger is on the screen):
		if (Button2Touched == true && Input.touchCount > 0)
		{
			// Button 2 mirrors button 1 but follows the highest touch on screen.
			if (Input.touchCount > 1)
			{
				maxTouchY = Input.GetTouch (0).position.y;
				j2 = 0;
				for (int i = 1; i < Input.touchCount; i++)
				{
					if (Input.GetTouch (i).position.y > maxTouchY)
					{
						j2 = i;
						maxTouchY = Input.GetTouch (i).position.y;
					}
				}
			}

			else
			{
				j2 = Input.touchCount - 1;
			}


			if (Initiated2 == false)
			{
				Xinitial2 = Input.GetTouch (j2).position.x;
				Yinitial2 = Input.GetTouch (j2).position.y;
				Initiated2 = true;
			}
			Xnew2 = Input.GetTouch(j2).position.x - Xinitial2;
			Ynew2 = Input.GetTouch (j2).position.y - Yinitial2;

			//Move the Goal keeper 2 position on the 3rd axis when moving forward and backwards.
			if (GoalKeeper02.transform.position.z + (Ynew2 / 20) < 16.5f && GoalKeeper02.transform.position.z + (Ynew2 / 20) > 14)//If the joysticks next position in the z axis is between 14 and 16.5, it means that the player will not be out of the field, so there's no reason to limit the movement.
			{
				GoalKeeper02.transform.position = new Vector3 (GoalKeeper02.transform.position.x, GoalKeeper02.transform.position.y, GoalKeeper02.transform.position.z + (Ynew2 / 20));//If the joysticks position in the z axis is between 16.5 and 14, the joysticks movement in the z axis will enter in effect.
			}
		
			//Conditioning states that reset movements to default values in case future positions on the z axis, after movement, are either higher or lower than default values.
			else if (GoalKeeper02.transform.position.z + (Ynew2 / 20) > 16.5f)
			{
				if (GoalKeeper02.transform.position.z < 16.450)//This conditioning is primarily here to prevent jaggedness at the edges of the z axis movement.
				{
					GoalKeeper02.transform.position = new Vector3 (GoalKeeper02.transform.position.x, GoalKeeper02.transform.position.y, 16.49f);
				}
			}
			else if (GoalKeeper02.transform.position.z + (Ynew2 / 20) < 14)
			{
				if (GoalKeeper02.transform.position.z > 14.050)//This conditioning is primarily here to prevent jaggedness at the edges of the z axis movement.
				{
					GoalKeeper02.transform.position = new Vector3 (GoalKeeper02.transform.position.x, GoalKeeper02.transform.position.y, 14.01f);
				}
			}

			//Limit the Goal keeper movement when rotating.
			if (GoalKeeper02.transform.eulerAngles.z - Xnew2 > 90 && GoalKeeper02.transform.eulerAngles.z - Xnew2 < 270)//If the joysticks next position on the z axis is between 90 and 270, it will not go outside the desired boundaries, so there's no reason to limit the movement.
			{
				GoalKeeper02.transform.rotation = Quaternion.Euler(0, 0, GoalKeeper02.transform.eulerAngles.z - Xnew2);//If the joysticks position in the z axis is between 90 and 270, the joysticks movement in the z axis will enter in effect.
			}

			else if (GoalKeeper02.transform.eulerAngles.z - Xnew2 < 90)
			{
				if (GoalKeeper02.transform.eulerAngles.z > 90.050f)//This conditioning is primarily here to reduce jaggedness around the edges of the z axis movement.
				{
					ImpactVolume = Xnew2 / 100;
					GKFImpactAudio.PlayOneShot (GKFImpactSfx, ImpactVolume);
					GoalKeeper02.transform.rotation = Quaternion.Euler(0, 0, 90.010f);
				}
			}
			else if (GoalKeeper02.transform.eulerAngles.z - Xnew2 > 270)
			{
				if (GoalKeeper02.transform.eulerAngles.z < 269.950f)//This conditioning is primarily here to reduce jaggedness around the edges of the z axis movement.
				{
					ImpactVolume = - Xnew2 / 100;
					GKFImpactAudio.PlayOneShot (GKFImpactSfx, ImpactVolume);
					GoalKeeper02.transform.rotation = Quaternion.Euler(0, 0, 269.99f);
				}
			}

			//Saving the finger position in the Xinitial and Yinitial variables.
			Xinitial2 = Input.GetTouch (j2).position.x;
			Yinitial2 = Input.GetTouch (j2).position.y;
		}
	}


	/// <summary>
	/// Both buttons held is reported to the joystick script through BothTouched.
	/// </summary>
	public void OnTouchDown1() // Called when the user presses the button
	{
		if (Button2Touched == true)
		{
			CnControls.SimpleJoystick.JoystickScript.BothTouched = true;
		}

		// Forces the next Update to take a fresh start point for this press.
		Initiated1 = false;
		Button1Touched = true;
	}


	public void OnTouchDown2() // Called when the user presses the button
	{
		if (Button1Touched == true)
		{
			CnControls.SimpleJoystick.JoystickScript.BothTouched = true;
		}

		Initiated2 = false;
		Button2Touched = true;
	}


	public void OnTouchUp1() // Called when the user stops pressing the button
	{
		// BothTouched is cleared only once neither button is held.
		if (Button2Touched == false)
		{
			CnControls.SimpleJoystick.JoystickScript.BothTouched = false;
		}

		Button1Touched = false;
		// Zeroing the deltas stops a stale value from being reused before the next press.
		Ynew1 = 0;
		Xnew1 = 0;
	}

	public void OnTouchUp2() // Called when the user stops pressing the button
	{
		if (Button1Touched == false)
		{
			CnControls.SimpleJoystick.JoystickScript.BothTouched = false;
		}

		Button2Touched = false;
		Ynew2 = 0;
		Xnew2 = 0;
	}
}
