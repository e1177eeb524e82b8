/*
 * Keeps game options and progress in one object that survives scene loads and is reached through
 * the static gameoptions field. Awake reads saved values from a JSON file under persistentDataPath
 * and applies the volume. Scene loads turn the slider values into match settings, and Buttonstate
 * copies stored values back into the options screen. Save and Load move only the fields that
 * PlayerData mirrors, so match mode, player count and difficulty are not saved.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;


public class VolumeSingletonScript : MonoBehaviour 
	{
	/// <summary>
	/// Set to the first instance to wake; later copies are destroyed in Awake.
	/// </summary>
	public static VolumeSingletonScript gameoptions;

	public float volumelevel;
	/// <summary>
	/// Goalcount and Timecount hold raw slider floats; they are truncated into GoalsToWin and
	/// TimeTillEnd when level 1 loads.
	/// </summary>
	public float Goalcount;
	public float Timecount;
	public int GoalsToWin;
	public int TimeTillEnd;
	public int VibrationSend;
	GameObject SoundSlider;
	GameObject GoalSlider;
	GameObject TimerSlider;
	GameObject ToggleSound;
	GameObject ToggleVibration;
	GameObject scoreVtimeText;
	public int scoreVStime;
	public int OneOrTwoPlayer;

	public GameObject TimerUpdateHolder;

	public int diffLevel;
	public GameObject AIobject;

	public int FieldNumber;
	public int ControlType;
	public int coins;
	public bool Field2unlocked;
	public bool Field3unlocked;

	void Awake()
		{
		float screenX = Screen.width / Screen.dpi; //calculate width in inches
		float screenY = Screen.height / Screen.dpi; //calculate height in inches
		float diagonalScreenInInches = Mathf.Sqrt (screenX * screenX + screenY * screenY); //calculate diagonal of screen in inches
		// For example, 1080x1920 pixels at 300 dpi gives 3.6 by 6.4 inches, a diagonal of about
		// 7.34, so 4x anti-aliasing is enabled on Android.
		if (Application.platform == RuntimePlatform.Android && diagonalScreenInInches > 6.5f) //check if screen is bigger than 6.5 and app is for android
			QualitySettings.antiAliasing = 4;
		// Runs before the singleton check, so a copy that is about to be destroyed also loads the
		// file and sets the volume.
		Load ();
		AudioListener.volume = volumelevel;
	
		if (gameoptions == null)
			{
				DontDestroyOnLoad (gameObject);
				gameoptions = this;
			}
		else if (gameoptions != this)
				Destroy (gameObject);
		}

	void OnLevelWasLoaded(int level) 
		{
		
		// Level 1 truncates, so a Goalcount of 4.7 becomes 4 goals to win; two-player games hide
		// the AI-tagged object.
		if (level == 1) // checks if the level loaded is the level number 1
			{
			AudioListener.volume = volumelevel;
			GoalsToWin = (int)Goalcount;
			TimeTillEnd = (int)Timecount;
			if (OneOrTwoPlayer == 2)
				{
				AIobject = GameObject.FindGameObjectWithTag ("AI");
				AIobject.SetActive (false);
				}
			}
		if (level == 0) // checks if the level loaded is the level 0
			AudioListener.volume = volumelevel;
		
		}


	/// <summary>
	/// Looks the controls up by name on each call, so it only works while the options screen is
	/// loaded.
	/// </summary>
	public void Buttonstate()
		{
		ToggleSound = GameObject.Find("SoundToggle");
		ToggleVibration = GameObject.Find ("VibrationToggle");
		SoundSlider = GameObject.Find ("VolumeSlider");
		GoalSlider = GameObject.Find ("GoalSlider");
		TimerSlider = GameObject.Find ("TimerSlider");
		scoreVtimeText = GameObject.FindWithTag ("WCCtext");

		// Any nonzero volume shows the sound toggle as on.
		if (volumelevel != 0)
			ToggleSound.GetComponent<Toggle> ().isOn = true;
		else
			ToggleSound.GetComponent<Toggle> ().isOn = false;

		if (VibrationSend == 1)
			ToggleVibration.GetComponent<Toggle> ().isOn = true;
		else
			ToggleVibration.GetComponent<Toggle> ().isOn = false;

		// A value of 1 shows the goal slider, and any other value shows the timer slider; the
		// lookups above come first because GameObject.Find only returns active objects.
		if (scoreVStime == 1)
				{
				scoreVtimeText.GetComponent<Text> ().text = "Goals";
				TimerSlider.SetActive (false);
				}
		else
				{
				scoreVtimeText.GetComponent<Text> ().text = "Timer";
				GoalSlider.SetActive (false);
				}

		SoundSlider.GetComponent<Slider>().value = volumelevel;
		GoalSlider.GetComponent<Slider>().value = Goalcount;
		TimerSlider.GetComponent<Slider>().value = Timecount;
		}


    public void Save()
        {
	    PlayerData data = new PlayerData ();
	    data.volumelevel = volumelevel;
	    data.Goalcount = Goalcount;
	    data.Timecount = Timecount;
	    data.VibrationSend = VibrationSend;
	    data.scoreVStime = scoreVStime;
	    data.coins = coins;
	    data.Field2unlocked = Field2unlocked;
	    data.Field3unlocked = Field3unlocked;
	    // Replaces the whole file on each call.
	    File.WriteAllText (Application.persistentDataPath + "/optionInfo.dat", JsonUtility.ToJson (data));
        }

    public void Load()
    {
	    // With no file, the fields keep their inspector or default values.
	    if(File.Exists(Application.persistentDataPath + "/optionInfo.dat")) {
	      PlayerData data = null;
	      try
	      {
	        // Malformed JSON throws ArgumentException, which leaves data null so the current
	        // values stay; file read errors are not caught here.
	        data = JsonUtility.FromJson<PlayerData>(File.ReadAllText(Application.persistentDataPath + "/optionInfo.dat"));
	      }
	      catch (System.ArgumentException)
	      {
	      }

	      if (data != null)
	      {
	      	volumelevel = data.volumelevel;
			Goalcount = data.Goalcount;
			Timecount = data.Timecount;
			VibrationSend = data.VibrationSend;
			scoreVStime = data.scoreVStime;
			coins = data.coins;
			Field2unlocked = data.Field2unlocked;
			Field3unlocked = data.Field3unlocked;
	      }
	    }
    }
}


/// <summary>
/// JsonUtility uses these field names as JSON keys, so renaming one makes older saves load that
/// field as its default.
/// </summary>
[System.Serializable]
class PlayerData
{
	public float volumelevel;
	public float Goalcount;
	public float Timecount;
	public int VibrationSend;
	public int scoreVStime;
	public int coins;
	public bool Field2unlocked;
	public bool Field3unlocked;
}
