/*
 * Each frame, Update turns RedGK toward the ball while the ball lies inside a box (z 13 to 17, x
 * -3.9 to 3.9) and writes drive values into GoalKeeperControls.GKCS.Xnew2 and Ynew2; outside the
 * box it clears Xnew2 and walks RedGK back toward PointA. BallAt, called with OpPlayerTag already
 * set, either picks a target z angle for RedGK and starts PreSetGK, or picks an aim offset
 * (AIbaseX, AIbaseY) for one of ten players and starts PreSetPlayer. Those coroutines only store
 * targets (PointX, PointP) and raise SettingGK or SettingPlayer; Update then eases the rotations
 * toward them, and when the shooter reaches PointP it starts AIshoot, which launches the ball and
 * retags it "Ball". Start must run before BallAt, since it loads difficultyLevel and publishes
 * GKAI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GKAIscript : MonoBehaviour {
	/// <summary>
	/// Set in Start to the instance whose Start ran last; null until then.
	/// </summary>
	public static GKAIscript GKAI;
	/// <summary>
	/// Only 1, 2 and 3 have effects: any other value leaves RotationSpeed at its inspector value
	/// and makes BallAt keep the previous targetX or AIbase values.
	/// </summary>
	public int difficultyLevel;
	/// <summary>
	/// BallAt switches on this tag, and AIshoot launches the ball only while the ball's tag still
	/// equals it.
	/// </summary>
	public string OpPlayerTag;
	public float targetX;
	public GameObject RedGK;
	public GameObject RedGKbody;
	public float RotationSpeed;
	/// <summary>
	/// Random.Range(1, 3) on ints excludes the upper bound, so this is 1 or 2.
	/// </summary>
	public int rnghelp;

	public GameObject TheBall;
	public Rigidbody BallRigidbody;
	public float RedGKangle;
	public float angleDiff;
	/// <summary>
	/// PointA and PointB are fixed positions for RedGK, PointR is the per-frame tracking angle,
	/// PointX the angle stored by PreSetGK.
	/// </summary>
	Vector3 PointA, PointB, PointR, PointX;
	Vector3 PointP0a,PointP0b;
	public bool MoveSide;
	public bool SettingGK;
	public Vector3 PullingCoords;

	public GameObject AIshooter;
	/// <summary>
	/// Int Random.Range excludes its maximum, so Random.Range(1, 5) gives 1 to 4.
	/// </summary>
	public int rngSorP;
	public float AIbaseX;
	public float AIbaseY;
	/// <summary>
	/// Length of (AIbaseX, AIbaseY); BallAt keeps sampled pairs at or below 30, and AIshoot scales
	/// shot strength and sound from it.
	/// </summary>
	public float AIbaseDiff;
	/// <summary>
	/// x holds AIbaseY as a tilt and z holds an angle from AIbaseX; PreSetPlayer builds it.
	/// </summary>
	public Vector3 PointP;
	public bool SettingPlayer;
	public float AISpringStrength;
	Vector3 BallVelocity;
	public GameObject PlayerB1;
	public GameObject PlayerB2;
	public GameObject PlayerB3;
	public GameObject PlayerB4;
	public GameObject PlayerB5;
	public GameObject PlayerB6;
	public GameObject PlayerB7;
	public GameObject PlayerB8;
	public GameObject PlayerB9;
	public GameObject PlayerB10;

	public AudioClip SpringSfx;
	public AudioSource SpringAudio;
	public float SpringSfXVolume;

	void Start() {
		// VolumeSingletonScript.gameoptions must already exist when this runs.
		difficultyLevel = VolumeSingletonScript.gameoptions.diffLevel;
	SettingGK = false;
		SettingPlayer = false;
		if (difficultyLevel == 1) {
			RotationSpeed = 3f;
		} else if (difficultyLevel == 2) {
			RotationSpeed = 5f;
		} else if (difficultyLevel == 3) {
			RotationSpeed = 8f;
		}
		targetX = 180f;
		PointA = new Vector3 (0f, 1f, 16.5f);
		PointB = new Vector3 (0f, 1f, 14f);
		PointP0a = new Vector3 (0f, 0f, 330f);
		PointP0b = new Vector3 (0f, 0f, 30f);
		GKAI = this;
	}

	void Update() {
		// The four nested checks use strict bounds, so a ball exactly on an edge counts as
		// outside; every else branch below does the same reset.
		if (TheBall.transform.position.z > 13f) {
			if (TheBall.transform.position.z < 17f) {
				if (TheBall.transform.position.x > -3.9f) {
					if (TheBall.transform.position.x < 3.9f) {
						// The angle, -90..90 degrees, comes from the ball's height above 1.15 over
						// its x, e.g. x = 1, y = 2.15 gives 45.
						RedGKangle = Mathf.Rad2Deg * Mathf.Atan((TheBall.transform.position.y - 1.15f) / TheBall.transform.position.x);
						// At x exactly 0 neither side branch runs and Xnew2 keeps its last value.
						if (TheBall.transform.position.x > 0f) {
							// Right side: target z is angle + 90, so 0 to 180. Example: ball at x
							// 1, y 2.15 gives 45, target 135; if RedGK is at 170, angleDiff is 35,
							// outside the 2-degree deadband, so it eases toward 135.
							angleDiff = RedGK.transform.eulerAngles.z - (RedGKangle + 90f);
							PointR = new Vector3 (0f, 0f, RedGKangle + 90f);
							if ((angleDiff > 2.0f) || (angleDiff < -2.0f)) {
							// Lerp works on raw Euler components with no wrap at 360, so each
							// frame covers a fraction deltaTime * RotationSpeed of the gap along
							// the numeric path.
							RedGK.transform.eulerAngles = Vector3.Lerp (RedGK.transform.rotation.eulerAngles, PointR, Time.deltaTime * RotationSpeed);
								// Only while the angle, read back after this frame's lerp, is
								// still above the target is Xnew2 set (5, 10 or 15 by difficulty);
								// otherwise it keeps its previous value.
								if (RedGK.transform.eulerAngles.z > RedGKangle + 90f) {
									if (difficultyLevel == 1) {
										if (GoalKeeperControls.GKCS.Xnew2 != 5f) {
											GoalKeeperControls.GKCS.Xnew2 = 5f;
										}
									} else if (difficultyLevel == 2) {
										if (GoalKeeperControls.GKCS.Xnew2 != 10f) {
											GoalKeeperControls.GKCS.Xnew2 = 10f;
										}
									} else if (difficultyLevel == 3) {
										if (GoalKeeperControls.GKCS.Xnew2 != 15f) {
											GoalKeeperControls.GKCS.Xnew2 = 15f;
										}
									}
								}
							} else {
								// Inside the deadband the drive is cleared.
								if (GoalKeeperControls.GKCS.Xnew2 != 0f) {
									GoalKeeperControls.GKCS.Xnew2 = 0f;
								}
							}
						} else if (TheBall.transform.position.x < 0f) {
							// Left side mirrors the right: target is angle + 270, so 180 to 360.
							// Example: x -1, y 2.15 gives -45, target 225; Xnew2 goes negative
							// only while the angle is below target.
							angleDiff = RedGK.transform.eulerAngles.z - (RedGKangle + 270f);
							PointR = new Vector3 (0f, 0f, RedGKangle + 270f);
							if ((angleDiff > 2.0f) || (angleDiff < -2.0f)) {
								RedGK.transform.eulerAngles = Vector3.Lerp (RedGK.transform.rotation.eulerAngles, PointR, Time.deltaTime * RotationSpeed);
								if (RedGK.transform.eulerAngles.z < RedGKangle + 270f) {
									if (difficultyLevel == 1) {
										if (GoalKeeperControls.GKCS.Xnew2 != -5f) {
											GoalKeeperControls.GKCS.Xnew2 = -5f;
										}
									} else if (difficultyLevel == 2) {
										if (GoalKeeperControls.GKCS.Xnew2 != -10f) {
											GoalKeeperControls.GKCS.Xnew2 = -10f;
										}
									} else if (difficultyLevel == 3) {
										if (GoalKeeperControls.GKCS.Xnew2 != -15f) {
											GoalKeeperControls.GKCS.Xnew2 = -15f;
										}
									}
								}
							} else {
								if (GoalKeeperControls.GKCS.Xnew2 != 0f) {
									GoalKeeperControls.GKCS.Xnew2 = 0f;
								}
							}
						}
						// A slow ball (speed under 5) that is behind RedGKbody in z pulls RedGK
						// toward PointB at 10 units per second.
						if (BallRigidbody.velocity.magnitude < 5f) {
							if (TheBall.transform.position.z < RedGKbody.transform.position.z) {
								// Ynew2 is cleared first and may be set to -15 just below in the
								// same frame.
								if (GoalKeeperControls.GKCS.Ynew2 != 0f) {
									GoalKeeperControls.GKCS.Ynew2 = 0f;
								}
								// Only when the angle is not between 100 and 260 inclusive.
								if ((RedGK.transform.eulerAngles.z > 260f) || (RedGK.transform.eulerAngles.z < 100f)) {
									GoalKeeperControls.GKCS.Ynew2 = -15f;
									RedGK.transform.position = Vector3.MoveTowards (RedGK.transform.position, PointB, 10 * Time.deltaTime);
								}
							} else {
								if (GoalKeeperControls.GKCS.Ynew2 != 0f) {
									GoalKeeperControls.GKCS.Ynew2 = 0f;
								}
							}
						} else {
							if (GoalKeeperControls.GKCS.Ynew2 != 0f) {
								GoalKeeperControls.GKCS.Ynew2 = 0f;
							}
						}
					} else { //ball x too large for Idle
						// Outside the box Xnew2 is cleared and RedGK returns toward PointA.
						if (GoalKeeperControls.GKCS.Xnew2 != 0f) {
							GoalKeeperControls.GKCS.Xnew2 = 0f;
						}
						// MoveTowards moves all three coordinates, so x and y are also pulled to 0
						// and 1; it stops exactly on PointA, which ends this branch once z reaches
						// 16.5.
						if (RedGK.transform.position.z < 16.5f) {
							RedGK.transform.position = Vector3.MoveTowards (RedGK.transform.position, PointA, 10 * Time.deltaTime);
						}
					}
				} else { //ball x too small for Idle
					if (GoalKeeperControls.GKCS.Xnew2 != 0f) {
						GoalKeeperControls.GKCS.Xnew2 = 0f;
					}
					if (RedGK.transform.position.z < 16.5f) {
						RedGK.transform.position = Vector3.MoveTowards (RedGK.transform.position, PointA, 10 * Time.deltaTime);
					}
				}
			} else { //ball z too large for Idle
				if (GoalKeeperControls.GKCS.Xnew2 != 0f) {
					GoalKeeperControls.GKCS.Xnew2 = 0f;
				}
				if (RedGK.transform.position.z < 16.5f) {
					RedGK.transform.position = Vector3.MoveTowards (RedGK.transform.position, PointA, 10 * Time.deltaTime);
				}
			}
		} else { //ball z too small for Idle
			if (GoalKeeperControls.GKCS.Xnew2 != 0f) {
				GoalKeeperControls.GKCS.Xnew2 = 0f;
			}
			if (RedGK.transform.position.z < 16.5f) {
				RedGK.transform.position = Vector3.MoveTowards (RedGK.transform.position, PointA, 10 * Time.deltaTime);
			}
		}

// LERPS !!!!!!!!!!!!!!!!!!!!!!!!!!!!!! //
		if (SettingGK == true) {
			// Runs after the tracking above, so when both are active this write wins for the
			// frame. The distance compares all three Euler components against PointX.
			if (Vector3.Distance (RedGK.transform.eulerAngles, PointX) > 0.1f) {
				RedGK.transform.eulerAngles = Vector3.Lerp (RedGK.transform.rotation.eulerAngles, PointX, Time.deltaTime * RotationSpeed);
			} else {
				// Snapping to PointX and clearing the flag is what ends the ease-in; a lerp alone
				// only approaches the target.
				RedGK.transform.eulerAngles = PointX;
				SettingGK = false;
			}
		}

		if (SettingPlayer == true) {
			// Once the ball is tagged "Ball" the aim is dropped and the shooter reset, with no
			// shot started.
			if (TheBall.transform.tag == "Ball") {
				AIshooter.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
				SettingPlayer = false;
			} else {
				// While the ball is more than 0.5 past the shooter in z, the shooter eases to a
				// side pose instead. PointP.z above 100 happens exactly when bX was positive (360
				// - bX is at least 331), selecting PointP0a at z 330; otherwise PointP0b at z 30.
				if (TheBall.transform.position.z > AIshooter.transform.position.z + 0.5f) {
					MoveSide = true;
					if (PointP.z > 100) {
						AIshooter.transform.eulerAngles = Vector3.Lerp (AIshooter.transform.rotation.eulerAngles, PointP0a, Time.deltaTime * 4f);
					} else {
						AIshooter.transform.eulerAngles = Vector3.Lerp (AIshooter.transform.rotation.eulerAngles, PointP0b, Time.deltaTime * 4f);
					}
				} else {
					MoveSide = false;
				}
				if (MoveSide == false) {
					AIshooter.transform.eulerAngles = Vector3.Lerp (AIshooter.transform.rotation.eulerAngles, PointP, Time.deltaTime * 4f);
				}
			}
		// Arrival within 0.01 over all three components snaps to PointP and clears the flag before
		// starting AIshoot, so AIshoot starts once per aim.
		if (Vector3.Distance(AIshooter.transform.eulerAngles, PointP) < 0.01f && SettingPlayer == true) {
			SettingPlayer = false;
			AIshooter.transform.eulerAngles = PointP;
			StartCoroutine (AIshoot ());
		}
		}
	}

	/// <summary>
	/// Unknown tags do nothing. A tags set targetX and start PreSetGK (A4 to A6 skip level 1, A7 to
	/// A10 act only on level 3); B tags sample an aim offset, pick the matching PlayerB, and start
	/// PreSetPlayer.
	/// </summary>
	public void BallAt() { //automatic only (not idle)
		switch (OpPlayerTag) {
			case "A1Rig":
			if (difficultyLevel == 1) {
				// Float Random.Range includes both ends.
				targetX = Random.Range (100f, 160f);
			} else if (difficultyLevel == 2) {
				targetX = Random.Range (120f, 150f);
			} else if (difficultyLevel == 3) {
				targetX = 130f;
			}
			StartCoroutine (PreSetGK (targetX));
			break;
			case "A2Rig":
			if (difficultyLevel == 1) {
				targetX = Random.Range(180f, 260f);
			} else if (difficultyLevel == 2) {
				targetX = Random.Range (210f, 250f);
			} else if (difficultyLevel == 3) {
				targetX = 235f;
			}
			StartCoroutine (PreSetGK (targetX));
			break;
			case "A3Rig":
			if (difficultyLevel == 1) {
				targetX = Random.Range(180f, 265f);
			} else if (difficultyLevel == 2) {
				targetX = Random.Range (190f, 265f);
			} else if (difficultyLevel == 3) {
				targetX = 220f;
			}
			StartCoroutine (PreSetGK (targetX));
			break;
			case "A4Rig":
			if (difficultyLevel == 2) {
				targetX = Random.Range (160f, 240f);
			} else if (difficultyLevel == 3) {
				targetX = 200f;
			}
			if (difficultyLevel != 1) {
				StartCoroutine (PreSetGK (targetX));
			}
			break;
			case "A5Rig":
			// Two equally likely bands, one each side of 180.
			rnghelp = Random.Range (1, 3);
			if (difficultyLevel == 2) {
				if (rnghelp == 1) {
					targetX = Random.Range (110f, 140f);
				} else {
					targetX = Random.Range(220f, 260f);
				}
			} else if (difficultyLevel == 3) {
				if (rnghelp == 1) {
					targetX = 130f;
				} else {
					targetX = 245f;
				}
			}
			if (difficultyLevel != 1) {
				StartCoroutine (PreSetGK (targetX));
			}
			break;
			case "A6Rig":
			if (difficultyLevel == 2) {
				targetX = Random.Range (100f, 170f);
			} else if (difficultyLevel == 3) {
				targetX = 135f;
			}
			if (difficultyLevel != 1) {
				StartCoroutine (PreSetGK (targetX));
			}
			break;
			case "A7Rig":
			if (difficultyLevel == 3) {
				targetX = 230f;
				StartCoroutine(PreSetGK (targetX));
			}
			break;
			case "A8Rig":
			if (difficultyLevel == 3) {
				targetX = 130f;
				StartCoroutine(PreSetGK (targetX));
			}
			break;
			case "A9Rig":
			if (difficultyLevel == 3) {
				targetX = 230f;
				StartCoroutine(PreSetGK (targetX));
			}
			break;
			case "A10Rig":
			if (difficultyLevel == 3) {
				targetX = 240f;
				StartCoroutine(PreSetGK (targetX));
			}
			break;
			case "B1Rig":
			if (difficultyLevel == 1) {
				// Rejection loop: resample until the offset's length is at most 30. Example: (-29,
				// 20) gives about 35.2 and repeats; (-20, 10) gives about 22.4 and is kept.
				do {
					AIbaseX = Random.Range (-29f, -10f);
					AIbaseY = Random.Range (5f, 20f);
					AIbaseDiff = Mathf.Sqrt((AIbaseX*AIbaseX) + (AIbaseY*AIbaseY));
				} while (AIbaseDiff > 30f);
			} else if (difficultyLevel == 2) {
				do {
					AIbaseX = Random.Range (-29f, -15f);
					AIbaseY = Random.Range (6f, 18f);
					AIbaseDiff = Mathf.Sqrt((AIbaseX*AIbaseX) + (AIbaseY*AIbaseY));
				} while (AIbaseDiff > 30f);
			} else if (difficultyLevel == 3) {
				do {
					AIbaseX = Random.Range (-29f, -20f);
					AIbaseY = Random.Range (7.8f, 16f);
					AIbaseDiff = Mathf.Sqrt((AIbaseX*AIbaseX) + (AIbaseY*AIbaseY));
				} while (AIbaseDiff > 30f);
			}
			// AIshooter must be set before PreSetPlayer starts, because it rotates AIshooter at
			// once.
			AIshooter = PlayerB1;
			StartCoroutine (PreSetPlayer (AIbaseX, AIbaseY));
			break;
			case "B2Rig":
			if (difficultyLevel == 1) {
				do {
					AIbaseX = Random.Range (6f, 25f);
					AIbaseY = Random.Range (12f, 28f);
					AIbaseDiff = Mathf.Sqrt((AIbaseX*AIbaseX) + (AIbaseY*AIbaseY));
				} while (AIbaseDiff > 30f);
			} else if (difficultyLevel == 2) {
				do {
					AIbaseX = Random.Range (10f, 20f);
					AIbaseY = Random.Range (20f, 27f);
					AIbaseDiff = Mathf.Sqrt((AIbaseX*AIbaseX) + (AIbaseY*AIbaseY));
				} while (AIbaseDiff > 30f);
			} else if (difficultyLevel == 3) {
				// 1 to 3 (three in four) samples a pair; 4 uses the fixed (12, 0), whose length 12
				// makes AIshoot's weak shot.
				rngSorP = Random.Range (1, 5);
				if (rngSorP <= 3) {
					do {
						AIbaseX = Random.Range (14f, 16f);
						AIbaseY = Random.Range (25f, 27f);
						AIbaseDiff = Mathf.Sqrt((AIbaseX*AIbaseX) + (AIbaseY*AIbaseY));
					} while (AIbaseDiff > 30f);
				} else {
					AIbaseX = 12f;
					AIbaseY = 0f;
					AIbaseDiff = Mathf.Sqrt((AIbaseX*AIbaseX) + (AIbaseY*AIbaseY));
				}
			}
			AIshooter = PlayerB2;
			StartCoroutine (PreSetPlayer (AIbaseX, AIbaseY));
			break;
			case "B3Rig":
			if (difficultyLevel == 1) {
				do {
					AIbaseX = Random.Range (-10f, 7f);
					AIbaseY = Random.Range (15f, 30f);
					AIbaseDiff = Mathf.Sqrt((AIbaseX*AIbaseX) + (AIbaseY*AIbaseY));
				} while (AIbaseDiff > 30f);
			} else if (difficultyLevel == 2) {
				do {
					AIbaseX = Random.Range (-8f, 7f);
					AIbaseY = Random.Range (18f, 30f);
					AIbaseDiff = Mathf.Sqrt((AIbaseX*AIbaseX) + (AIbaseY*AIbaseY));
				} while (AIbaseDiff > 30f);
			} else if (difficultyLevel == 3) {
				rngSorP = Random.Range (1, 5);
				if (rngSorP <= 3) {
					do {
						AIbaseX = Random.Range (-6f, 6f);
						AIbaseY = Random.Range (20f, 30f);
						AIbaseDiff = Mathf.Sqrt((AIbaseX*AIbaseX) + (AIbaseY*AIbaseY));
					} while (AIbaseDiff > 30f);
				} else {
					AIbaseX = 11f;
					AIbaseY = 11f;
					AIbaseDiff = Mathf.Sqrt((AIbaseX*AIbaseX) + (AIbaseY*AIbaseY));
				}
			}
			AIshooter = PlayerB3;
			StartCoroutine (PreSetPlayer (AIbaseX, AIbaseY));
			break;
			case "B4Rig":
			if (difficultyLevel == 1) {
				do {
					AIbaseX = Random.Range (-20f, -10f);
					AIbaseY = Random.Range (20f, 28f);
					AIbaseDiff = Mathf.Sqrt((AIbaseX*AIbaseX) + (AIbaseY*AIbaseY));
				} while (AIbaseDiff > 30f);
			} else if (difficultyLevel == 2) {
				do {
					AIbaseX = Random.Range (-20f, -12f);
					AIbaseY = Random.Range (21f, 28f);
					AIbaseDiff = Mathf.Sqrt((AIbaseX*AIbaseX) + (AIbaseY*AIbaseY));
				} while (AIbaseDiff > 30f);
			} else if (difficultyLevel == 3) {
				// Random.Range(1, 6) gives 1 to 5: three in five sample a pair, 4 and 5 each pick
				// a fixed offset.
				rngSorP = Random.Range (1, 6);
				if (rngSorP <= 3) {
					do {
						AIbaseX = Random.Range (-19f, -15f);
						AIbaseY = Random.Range (22f, 28f);
						AIbaseDiff = Mathf.Sqrt((AIbaseX*AIbaseX) + (AIbaseY*AIbaseY));
					} while (AIbaseDiff > 30f);
				} else if (rngSorP == 4) {
					AIbaseX = 0f;
					AIbaseY = 14f;
					AIbaseDiff = Mathf.Sqrt((AIbaseX*AIbaseX) + (AIbaseY*AIbaseY));
				} else {
					AIbaseX = -12f;
					AIbaseY = 5.5f;
					AIbaseDiff = Mathf.Sqrt((AIbaseX*AIbaseX) + (AIbaseY*AIbaseY));
				}
			}
			AIshooter = PlayerB4;
			StartCoroutine (PreSetPlayer (AIbaseX, AIbaseY));
			break;
			case "B5Rig":
			if (difficultyLevel == 1) {
				do {
					AIbaseX = Random.Range (-6f, 6f);
					AIbaseY = Random.Range (10f, 30f);
					AIbaseDiff = Mathf.Sqrt((AIbaseX*AIbaseX) + (AIbaseY*AIbaseY));
				} while (AIbaseDiff > 30f);
			} else if (difficultyLevel == 2) {
				do {
					AIbaseX = Random.Range (-3f, 3f);
					AIbaseY = Random.Range (15f, 30f);
					AIbaseDiff = Mathf.Sqrt((AIbaseX*AIbaseX) + (AIbaseY*AIbaseY));
				} while (AIbaseDiff > 30f);
			} else if (difficultyLevel == 3) {
				rngSorP = Random.Range (1, 6);
				if (rngSorP <= 3) {
					do {
						AIbaseX = Random.Range (0f, 1f);
						AIbaseY = Random.Range (20f, 30f);
						AIbaseDiff = Mathf.Sqrt((AIbaseX*AIbaseX) + (AIbaseY*AIbaseY));
					} while (AIbaseDiff > 30f);
				} else if (rngSorP == 4) {
					AIbaseX = 1.3f;
					AIbaseY = 14f;
					AIbaseDiff = Mathf.Sqrt((AIbaseX*AIbaseX) + (AIbaseY*AIbaseY));
				} else {
					AIbaseX = Random.Range(-13.5f, -13f);
					AIbaseY = Random.Range(7f, 7.5f);
					AIbaseDiff = Mathf.Sqrt((AIbaseX*AIbaseX) + (AIbaseY*AIbaseY));
				}
			}
			AIshooter = PlayerB5;
			StartCoroutine (PreSetPlayer (AIbaseX, AIbaseY));
			break;
			case "B6Rig":
			if (difficultyLevel == 1) {
				do {
					AIbaseX = Random.Range (-10f, -1f);
					AIbaseY = Random.Range (10f, 30f);
					AIbaseDiff = Mathf.Sqrt((AIbaseX*AIbaseX) + (AIbaseY*AIbaseY));
				} while (AIbaseDiff > 30f);
			} else if (difficultyLevel == 2) {
				do {
					AIbaseX = Random.Range (-10f, -3f);
					AIbaseY = Random.Range (15f, 30f);
					AIbaseDiff = Mathf.Sqrt((AIbaseX*AIbaseX) + (AIbaseY*AIbaseY));
				} while (AIbaseDiff > 30f);
			} else if (difficultyLevel == 3) {
				rngSorP = Random.Range (1, 6);
				if (rngSorP <= 3) {
					do {
						AIbaseX = Random.Range (-9.3f, -5f);
						AIbaseY = Random.Range (23f, 30f);
						AIbaseDiff = Mathf.Sqrt((AIbaseX*AIbaseX) + (AIbaseY*AIbaseY));
					} while (AIbaseDiff > 30f);
				} else if (rngSorP == 4) {
					AIbaseX = -14f;
					AIbaseY = 0f;
					AIbaseDiff = Mathf.Sqrt((AIbaseX*AIbaseX) + (AIbaseY*AIbaseY));
				} else {
					AIbaseX = 8f;
					AIbaseY = 9f;
					AIbaseDiff = Mathf.Sqrt((AIbaseX*AIbaseX) + (AIbaseY*AIbaseY));
				}
			}
			AIshooter = PlayerB6;
			StartCoroutine (PreSetPlayer (AIbaseX, AIbaseY));
			break;
			case "B7Rig":
			if (difficultyLevel == 1) {
				do {
					AIbaseX = Random.Range (0f, 6f);
					AIbaseY = Random.Range (10f, 30f);
					AIbaseDiff = Mathf.Sqrt((AIbaseX*AIbaseX) + (AIbaseY*AIbaseY));
				} while (AIbaseDiff > 30f);
			} else if (difficultyLevel == 2) {
				do {
					AIbaseX = Random.Range (1f, 5f);
					AIbaseY = Random.Range (20f, 30f);
					AIbaseDiff = Mathf.Sqrt((AIbaseX*AIbaseX) + (AIbaseY*AIbaseY));
				} while (AIbaseDiff > 30f);
			} else if (difficultyLevel == 3) {
				rngSorP = Random.Range (1, 5);
				if (rngSorP <= 3) {
					do {
						AIbaseX = Random.Range (2.4f, 4f);
						AIbaseY = Random.Range (26f, 29.5f);
						AIbaseDiff = Mathf.Sqrt((AIbaseX*AIbaseX) + (AIbaseY*AIbaseY));
					} while (AIbaseDiff > 30f);
				} else {
					AIbaseX = 8f;
					AIbaseY = 10f;
					AIbaseDiff = Mathf.Sqrt((AIbaseX*AIbaseX) + (AIbaseY*AIbaseY));
				}
			}
			AIshooter = PlayerB7;
			StartCoroutine (PreSetPlayer (AIbaseX, AIbaseY));
			break;
			case "B8Rig":
			if (difficultyLevel == 1) {
				do {
					AIbaseX = Random.Range (-8f, 7f);
					AIbaseY = Random.Range (10f, 30f);
					AIbaseDiff = Mathf.Sqrt((AIbaseX*AIbaseX) + (AIbaseY*AIbaseY));
				} while (AIbaseDiff > 30f);
			} else if (difficultyLevel == 2) {
				do {
					AIbaseX = Random.Range (-4f, 4f);
					AIbaseY = Random.Range (20f, 30f);
					AIbaseDiff = Mathf.Sqrt((AIbaseX*AIbaseX) + (AIbaseY*AIbaseY));
				} while (AIbaseDiff > 30f);
			} else if (difficultyLevel == 3) {
				rngSorP = Random.Range (1, 5);
				// Half the time; with x fixed at 3.2 and y at most 29.8 the length is at most
				// about 29.97, so one pass always succeeds.
				if (rngSorP <= 2) {
					do {
						AIbaseX = 3.2f;
						AIbaseY = Random.Range (29f, 29.8f);
						AIbaseDiff = Mathf.Sqrt((AIbaseX*AIbaseX) + (AIbaseY*AIbaseY));
					} while (AIbaseDiff > 30f);
				} else if (rngSorP == 3) {
					AIbaseX = -11.5f;
					AIbaseY = 4.5f;
					AIbaseDiff = Mathf.Sqrt((AIbaseX*AIbaseX) + (AIbaseY*AIbaseY));
				} else {
					AIbaseX = -4.5f;
					AIbaseY = 11.5f;
					AIbaseDiff = Mathf.Sqrt((AIbaseX*AIbaseX) + (AIbaseY*AIbaseY));
				}
			}
			AIshooter = PlayerB8;
			StartCoroutine (PreSetPlayer (AIbaseX, AIbaseY));
			break;
			case "B9Rig":
			if (difficultyLevel == 1) {
				do {
					AIbaseX = Random.Range (-10f, 0f);
					AIbaseY = Random.Range (10f, 30f);
					AIbaseDiff = Mathf.Sqrt((AIbaseX*AIbaseX) + (AIbaseY*AIbaseY));
				} while (AIbaseDiff > 30f);
			} else if (difficultyLevel == 2) {
				do {
					AIbaseX = Random.Range (-6f, -1f);
					AIbaseY = Random.Range (20f, 30f);
					AIbaseDiff = Mathf.Sqrt((AIbaseX*AIbaseX) + (AIbaseY*AIbaseY));
				} while (AIbaseDiff > 30f);
			} else if (difficultyLevel == 3) {
				rngSorP = Random.Range (1, 5);
				if (rngSorP <= 3) {
					do {
						AIbaseX = Random.Range (-3f, -2.8f);
						AIbaseY = Random.Range (25f, 29f);
						AIbaseDiff = Mathf.Sqrt((AIbaseX*AIbaseX) + (AIbaseY*AIbaseY));
					} while (AIbaseDiff > 30f);
				} else {
					AIbaseX = 1f;
					AIbaseY = 13f;
					AIbaseDiff = Mathf.Sqrt((AIbaseX*AIbaseX) + (AIbaseY*AIbaseY));
				}
			}
			AIshooter = PlayerB9;
			StartCoroutine (PreSetPlayer (AIbaseX, AIbaseY));
			break;
			case "B10Rig":
			if (difficultyLevel == 1) {
				do {
					AIbaseX = Random.Range (-12f, 0f);
					AIbaseY = Random.Range (10f, 30f);
					AIbaseDiff = Mathf.Sqrt((AIbaseX*AIbaseX) + (AIbaseY*AIbaseY));
				} while (AIbaseDiff > 30f);
			} else if (difficultyLevel == 2) {
				do {
					AIbaseX = Random.Range (-7f, -3f);
					AIbaseY = Random.Range (20f, 30f);
					AIbaseDiff = Mathf.Sqrt((AIbaseX*AIbaseX) + (AIbaseY*AIbaseY));
				} while (AIbaseDiff > 30f);
			} else if (difficultyLevel == 3) {
				// 1 to 3: two in three use x -4.6, where y above about 29.64 exceeds 30 (y 30
				// gives about 30.35) and is resampled.
				rngSorP = Random.Range (1, 4);
				if (rngSorP <= 2) {
					do {
						AIbaseX = -4.6f;
						AIbaseY = Random.Range (29f, 30f);
						AIbaseDiff = Mathf.Sqrt((AIbaseX*AIbaseX) + (AIbaseY*AIbaseY));
					} while (AIbaseDiff > 30f);
				} else {
					AIbaseX = -9f;
					AIbaseY = 9f;
					AIbaseDiff = Mathf.Sqrt((AIbaseX*AIbaseX) + (AIbaseY*AIbaseY));
				}
			}
			AIshooter = PlayerB10;
			StartCoroutine (PreSetPlayer (AIbaseX, AIbaseY));
			break;
		}
	}

	/// <summary>
	/// All work happens before the first yield, so StartCoroutine applies PointX and the flag
	/// immediately.
	/// </summary>
	IEnumerator PreSetGK(float targX) {
		PointX = new Vector3 (0f, 0f, targX);
		SettingGK = true;
		yield return null;
	}

	/// <summary>
	/// Example: bX 8, bY 9 starts the shooter at 359.99 with PointP (9, 0, 352); bX -14, bY 0
	/// starts at 0 with PointP (0, 0, 14). Starting at 359.99 for positive bX keeps the
	/// non-wrapping Euler lerp on the short numeric path down toward 352 rather than up from 0.
	/// </summary>
	IEnumerator PreSetPlayer(float bX, float bY) {
		if (bX > 0f) {
			AIshooter.transform.eulerAngles = new Vector3 (0f, 0f, 359.99f);
			PointP = new Vector3 (bY, 0f, 360f - bX);
		} else {
			AIshooter.transform.eulerAngles = new Vector3 (0f, 0f, 0f); 
			PointP = new Vector3 (bY, 0f, -bX);
		}
		// Update leaves the shooter untouched for this second, since SettingPlayer is still false.
		yield return new WaitForSeconds(1f);
		BallRigidbody.angularDrag = 4f;
		SettingPlayer = true;
	}

	/// <summary>
	/// Strength: length under 15 gives length / 20, quiet, pitch 1; over 29 gives length / 10, full
	/// volume, pitch 0.9; otherwise length / 10, half volume, pitch 0.95.
	/// </summary>
	IEnumerator AIshoot() {
		yield return new WaitForSeconds (1f);
		if (AIbaseDiff < 15f) {
			AISpringStrength = AIbaseDiff / 20f;
			SpringSfXVolume = 0.1f;
			SpringAudio.pitch = 1f;
		} else if (AIbaseDiff > 29f) {
			AISpringStrength = AIbaseDiff / 10f;
			SpringSfXVolume = 1f;
			SpringAudio.pitch = 0.9f;
		} else {
			AISpringStrength = AIbaseDiff / 10f;
			SpringSfXVolume = 0.5f;
			SpringAudio.pitch = 0.95f;
		}
		// The horizontal velocity points opposite the offset. Example: (-20, 10), length about
		// 22.36, strength about 2.236, velocity about (44.7, 17.2, -22.4); (12, 0) gives strength
		// 0.6 and velocity about (-7.2, 9.2, 0).
		BallVelocity = new Vector3 (-AIbaseX * AISpringStrength, AIbaseDiff/ 1.3f, -AIbaseY * AISpringStrength);
		// The launch happens only if the ball still carries OpPlayerTag; the sound and the shooter
		// reset below run either way.
		if (TheBall.transform.tag == OpPlayerTag) {
		TheBall.transform.position = new Vector3 (TheBall.transform.position.x, 1.2f, TheBall.transform.position.z);
			BallRigidbody.velocity = BallVelocity;
			AngDragCol.collisionTime = 0f;
			// Retagging also stops a second launch for the same tag and ends the SettingPlayer
			// branch in Update.
			TheBall.transform.tag = "Ball";
		}
		SpringAudio.PlayOneShot (SpringSfx, SpringSfXVolume);
		AIshooter.transform.rotation = Quaternion.Euler(0f, 0f, 0f); //set
	}

}
