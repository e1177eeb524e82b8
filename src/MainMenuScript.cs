/*
 * Drives the main menu canvas: it switches which panel is active (main, options, difficulty,
 * control choice), writes each choice into the shared VolumeSingletonScript.gameoptions object,
 * and loads the Field scene when Play is pressed. The public methods are button, toggle and slider
 * callbacks, and each panel switch hides one GameObject and shows another. The Escape key in
 * Update follows the same back path. One player goes main, then difficulty, then control choice;
 * two players skip difficulty. On that last panel, CheckCF redraws the controls from the stored
 * control type, field number, unlock flags and coins. Awake sizes the Options and Exit buttons for
 * the screen aspect and picks the click sound source.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenuScript : MonoBehaviour
{
    public GameObject MainMenu;
    public GameObject OptionsMenu;
    public GameObject ControlChoice;
    public GameObject DiffMenu;

    public GameObject ToggleSound;
    public GameObject SoundSlider;
    Toggle SoundStatus;

    public GameObject ToggleVibration;
    Toggle VibrationStatus;

    public GameObject GoalTextBox;
    public GameObject TimeTextBox;
    public GameObject scoreVtimeText;
    public GameObject GoalSlider;
    public GameObject TimerSlider;

    public GameObject OptionsBtn;
    public GameObject ExitBtn;

    public GameObject FingerImage;
    public GameObject JoystickImage;
    public GameObject FieldImage1;
    public GameObject FieldImage2;
    public GameObject FieldImage3;
    public GameObject FieldText;
    public GameObject ControlText;
    public GameObject LockedImg;
    public GameObject LockedText;
    public GameObject PlayButton;
    public GameObject Unlocked2Button;
    public GameObject Unlocked3Button;

    public GameObject MenuAudio;
    public AudioClip ButtonPress;
    public AudioSource ButtonSrc;
    /// <summary>
    /// Holds all AudioSources on MenuAudio. Awake fills it and uses the second one for button
    /// clicks, so MenuAudio needs at least two sources.
    /// </summary>
    public AudioSource[] SSsounds;

    public GameObject SongText;
    public GameObject SongImg;

    void Awake()
    {
        // Camera aspect is width over height, so smaller values are taller portrait screens, and
        // the first matching band wins. In every band each button's x offset is half its width, so
        // the two buttons mirror each other. Example: a 9:16 screen has aspect 0.5625, misses the
        // bands below 0.51 and lands in the 0.57 band, so both buttons become 380 by 156 at x =
        // ±190, y = 78. Between 0.61 and 0.64 nothing is changed, and the buttons keep their
        // layout from the scene.
        if (Camera.main.aspect < 0.49f)
        {
            OptionsBtn.GetComponent<RectTransform>().anchoredPosition = new Vector3(177f, 70f, 0f);  
            OptionsBtn.GetComponent<RectTransform>().sizeDelta = new Vector2(354f,142f);
            ExitBtn.GetComponent<RectTransform>().anchoredPosition = new Vector3(-177f, 70f, 0f);
            ExitBtn.GetComponent<RectTransform>().sizeDelta = new Vector2(354f,142f);
        }
        else if (Camera.main.aspect < 0.51f)
        {
            OptionsBtn.GetComponent<RectTransform>().anchoredPosition = new Vector3(179f, 71f, 0f);  
            OptionsBtn.GetComponent<RectTransform>().sizeDelta = new Vector2(358f,148f);
            ExitBtn.GetComponent<RectTransform>().anchoredPosition = new Vector3(-179f, 71f, 0f);
            ExitBtn.GetComponent<RectTransform>().sizeDelta = new Vector2(358f,148f);
        }
        else if (Camera.main.aspect < 0.57f)
        {
            OptionsBtn.GetComponent<RectTransform>().anchoredPosition = new Vector3(190f, 78f, 0f);  
            OptionsBtn.GetComponent<RectTransform>().sizeDelta = new Vector2(380f,156f);
            ExitBtn.GetComponent<RectTransform>().anchoredPosition = new Vector3(-190f, 78f, 0f);
            ExitBtn.GetComponent<RectTransform>().sizeDelta = new Vector2(380f,156f);
        }
        else if (Camera.main.aspect < 0.59f)
        {
            OptionsBtn.GetComponent<RectTransform>().anchoredPosition = new Vector3(194f, 78f, 0f);  
            OptionsBtn.GetComponent<RectTransform>().sizeDelta = new Vector2(388f,156f);
            ExitBtn.GetComponent<RectTransform>().anchoredPosition = new Vector3(-194f, 78f, 0f);
            ExitBtn.GetComponent<RectTransform>().sizeDelta = new Vector2(388f,156f);
        }
        else if (Camera.main.aspect < 0.61f)
        {
            OptionsBtn.GetComponent<RectTransform>().anchoredPosition = new Vector3(196f, 78f, 0f);  
            OptionsBtn.GetComponent<RectTransform>().sizeDelta = new Vector2(392f,156f);
            ExitBtn.GetComponent<RectTransform>().anchoredPosition = new Vector3(-196f, 78f, 0f);
            ExitBtn.GetComponent<RectTransform>().sizeDelta = new Vector2(392f,156f);       
        }
        else if (Camera.main.aspect < 0.64f)
        {
        }
        else if (Camera.main.aspect < 0.68f)
        {
            OptionsBtn.GetComponent<RectTransform>().anchoredPosition = new Vector3(207f, 78f, 0f);  
            OptionsBtn.GetComponent<RectTransform>().sizeDelta = new Vector2(414f,156f);
            ExitBtn.GetComponent<RectTransform>().anchoredPosition = new Vector3(-207f, 78f, 0f);
            ExitBtn.GetComponent<RectTransform>().sizeDelta = new Vector2(414f,156f);       
        }
        else
        {
            OptionsBtn.GetComponent<RectTransform>().anchoredPosition = new Vector3(220f, 78f, 0f);  
            OptionsBtn.GetComponent<RectTransform>().sizeDelta = new Vector2(440f,156f);
            ExitBtn.GetComponent<RectTransform>().anchoredPosition = new Vector3(-220f, 78f, 0f);
            ExitBtn.GetComponent<RectTransform>().sizeDelta = new Vector2(440f,156f);   
        }
        // GetComponents returns the sources in component order. Index 1 is the second AudioSource,
        // and ButtonSound plays through it.
        SSsounds = MenuAudio.GetComponents<AudioSource>();
        ButtonSrc = SSsounds[1];
    }

    void Update()
    {
        // Only the first active panel in this order is handled. On the main menu, Escape quits the
        // application.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (MainMenu.activeInHierarchy)
            {
                ExitPress();
            }
            else if (OptionsMenu.activeInHierarchy)
            {
                BackPress();
            }
            else if (DiffMenu.activeInHierarchy)
            {
                DiffBackBtn();
            }
            else if (ControlChoice.activeInHierarchy)
            {
                CtrlBackBtn();
            }
        }

        // While the song banner is shown, its text scrolls left at 100 units per second. Once it
        // passes x = -800 the banner is hidden, which also stops the scroll; the text position is
        // not reset here.
        if (SongImg.activeInHierarchy == true)
        {
            SongText.transform.localPosition = new Vector3 (SongText.transform.localPosition.x - 100f*Time.deltaTime, SongText.transform.localPosition.y, 0f);
            if (SongText.transform.localPosition.x < -800f)
            {
                SongImg.SetActive(false);
            }
        }

    }

    public void Player1Press()
    {
        ButtonSound();
        VolumeSingletonScript.gameoptions.OneOrTwoPlayer = 1;
        MainMenu.SetActive(false);
        DiffMenu.SetActive(true);
        GoogleMobileAdsScript.adinstance.ReqInter();
    }
    /// <summary>
    /// The three difficulty handlers differ only in diffLevel (1, 2 or 3). Each opens the control
    /// choice panel and calls CheckCF, so the panel shows the stored settings.
    /// </summary>
    public void DiffEasyChoice()
    {
        ButtonSound();
        ControlChoice.SetActive(true);
        DiffMenu.SetActive(false);
        VolumeSingletonScript.gameoptions.diffLevel = 1;
        CheckCF();
    }
    public void DiffNormalChoice()
    {
        ButtonSound();
        ControlChoice.SetActive(true);
        DiffMenu.SetActive(false);
        VolumeSingletonScript.gameoptions.diffLevel = 2;
        CheckCF();
    }
    public void DiffHardChoice()
    {
        ButtonSound();
        ControlChoice.SetActive(true);
        DiffMenu.SetActive(false);
        VolumeSingletonScript.gameoptions.diffLevel = 3;
        CheckCF();
    }
    public void DiffBackBtn()
    {
        ButtonSound();
        MainMenu.SetActive(true);
        DiffMenu.SetActive(false);
    }
    /// <summary>
    /// Goes back one step on the path that reached this panel: difficulty for one player, main menu
    /// for two. Any other OneOrTwoPlayer value leaves the panel open.
    /// </summary>
    public void CtrlBackBtn()
    {
        ButtonSound();
        if (VolumeSingletonScript.gameoptions.OneOrTwoPlayer == 1)
        {
            DiffMenu.SetActive(true);
            ControlChoice.SetActive(false);
        }
        else if (VolumeSingletonScript.gameoptions.OneOrTwoPlayer == 2)
        {
            MainMenu.SetActive(true);
            ControlChoice.SetActive(false);
        }
    }
    /// <summary>
    /// Two-player mode skips the difficulty panel, so diffLevel keeps whatever value it already
    /// had.
    /// </summary>
    public void Player2Press()
    {
        ButtonSound();
        VolumeSingletonScript.gameoptions.OneOrTwoPlayer = 2;
        MainMenu.SetActive(false);
        ControlChoice.SetActive(true);
        CheckCF();
        GoogleMobileAdsScript.adinstance.ReqInter();
    }
    /// <summary>
    /// Redraws the control choice panel from gameoptions. ControlType 1 shows the finger image, and
    /// any other value shows the joystick. Field 1 is always playable. Fields 2 and 3 are playable
    /// only when their unlock flag is set; otherwise the image is tinted to 0.4 grey, LockedText
    /// shows coins over the price, and Play is disabled. A FieldNumber outside 1 to 3 leaves the
    /// field widgets as they were.
    /// </summary>
    void CheckCF()
    {
        if (VolumeSingletonScript.gameoptions.ControlType == 1)
        {
            ControlText.GetComponent<Text>().text = "Type 1";
            JoystickImage.SetActive(false);
            FingerImage.SetActive(true);
        }
        else 
        {
            ControlText.GetComponent<Text>().text = "Type 2";
            FingerImage.SetActive(false);
            JoystickImage.SetActive(true);
        }
        if (VolumeSingletonScript.gameoptions.FieldNumber == 1)
        {
            PlayButton.GetComponent<Button>().interactable = true;
            LockedImg.SetActive(false);
            FieldText.GetComponent<Text>().text = "Classic";
            FieldImage3.SetActive(false);
            FieldImage2.SetActive(false);
            FieldImage1.SetActive(true);
            Unlocked2Button.SetActive(false);
            Unlocked3Button.SetActive(false);
        }
        else if (VolumeSingletonScript.gameoptions.FieldNumber == 2 )
        {
            if (VolumeSingletonScript.gameoptions.Field2unlocked == true)
            {
                LockedImg.SetActive(false);
                PlayButton.GetComponent<Button>().interactable = true;
            }
            else 
            {
                LockedText.GetComponent<Text>().text = VolumeSingletonScript.gameoptions.coins+"/200";
                FieldImage2.GetComponent<Image>().color = new Color(0.4f, 0.4f, 0.4f);
                LockedImg.SetActive(true);
                PlayButton.GetComponent<Button>().interactable = false;
                // Example: 250 coins on a locked field 2 shows "250/200" and reveals the unlock
                // button, while 150 coins shows "150/200" and hides it.
                if (VolumeSingletonScript.gameoptions.coins > 199f  && VolumeSingletonScript.gameoptions.Field2unlocked == false)
                {
                    Unlocked2Button.SetActive(true);
                }
                else 
                {
                    Unlocked2Button.SetActive(false);
                }
            }
            // Runs whether field 2 is locked or not. The field 3 unlock button is hidden so that
            // only the current field's button can show.
            FieldText.GetComponent<Text>().text = "Modern";
            FieldImage1.SetActive(false);
            FieldImage3.SetActive(false);
            FieldImage2.SetActive(true);
            Unlocked3Button.SetActive(false);
        }
        else if (VolumeSingletonScript.gameoptions.FieldNumber == 3 )
        {
            if (VolumeSingletonScript.gameoptions.Field3unlocked == true)
            {
                LockedImg.SetActive(false);
                PlayButton.GetComponent<Button>().interactable = true;
            }
            else 
            {
                LockedText.GetComponent<Text>().text = VolumeSingletonScript.gameoptions.coins+"/300";
                FieldImage3.GetComponent<Image>().color = new Color(0.4f, 0.4f, 0.4f);
                LockedImg.SetActive(true);
                PlayButton.GetComponent<Button>().interactable = false;
                if (VolumeSingletonScript.gameoptions.coins > 299f  && VolumeSingletonScript.gameoptions.Field3unlocked == false)
                {
                    Unlocked3Button.SetActive(true);
                }
                else 
                {
                    Unlocked3Button.SetActive(false);
                }
            }
            FieldText.GetComponent<Text>().text = "Stylish";
            FieldImage1.SetActive(false);
            FieldImage2.SetActive(false);
            FieldImage3.SetActive(true);
            Unlocked2Button.SetActive(false);
        }
    }
    /// <summary>
    /// Pays 200 coins, sets the unlock flag and saves at once. It checks no balance itself; it is
    /// reached through Unlocked2Button, which CheckCF shows only when coins exceed 199. The colour
    /// is reset to white here because CheckCF never removes the grey tint.
    /// </summary>
    public void UnlockedBtn2press()
    {
        VolumeSingletonScript.gameoptions.coins = VolumeSingletonScript.gameoptions.coins - 200;
        VolumeSingletonScript.gameoptions.Field2unlocked = true;
        VolumeSingletonScript.gameoptions.Save();
        FieldImage2.GetComponent<Image>().color = new Color(1f, 1f, 1f);
        LockedImg.SetActive(false);
        PlayButton.GetComponent<Button>().interactable = true;
        Unlocked2Button.SetActive(false);
    }
    /// <summary>
    /// Same steps as UnlockedBtn2press for field 3, at a price of 300.
    /// </summary>
    public void UnlockedBtn3press()
    {
        VolumeSingletonScript.gameoptions.coins = VolumeSingletonScript.gameoptions.coins - 300;
        VolumeSingletonScript.gameoptions.Field3unlocked = true;
        VolumeSingletonScript.gameoptions.Save();
        FieldImage3.GetComponent<Image>().color = new Color(1f, 1f, 1f);
        LockedImg.SetActive(false);
        PlayButton.GetComponent<Button>().interactable = true;
        Unlocked3Button.SetActive(false);
    }
    /// <summary>
    /// Flips ControlType between 1 and 2, and any value other than 1 becomes 1. The widget changes
    /// match those in CheckCF.
    /// </summary>
    public void CtrlTypeBtn()
    {
        if (VolumeSingletonScript.gameoptions.ControlType == 1)
        {
            VolumeSingletonScript.gameoptions.ControlType = 2;
            ControlText.GetComponent<Text>().text = "Type 2";
            FingerImage.SetActive(false);
            JoystickImage.SetActive(true);
        }
        else
        {
            VolumeSingletonScript.gameoptions.ControlType = 1;
            ControlText.GetComponent<Text>().text = "Type 1";
            JoystickImage.SetActive(false);
            FingerImage.SetActive(true);
        }
    }
    /// <summary>
    /// Cycles fields 1, 2, 3 and back to 1, then redraws with CheckCF. FieldBtnLeft wraps from 1
    /// back to 3.
    /// </summary>
    public void FieldBtnRight()
    {
        VolumeSingletonScript.gameoptions.FieldNumber++;
        if (VolumeSingletonScript.gameoptions.FieldNumber > 3)
        {
            VolumeSingletonScript.gameoptions.FieldNumber = 1;
        }
        CheckCF();
    }
    public void FieldBtnLeft()
    {
        VolumeSingletonScript.gameoptions.FieldNumber--;
        if (VolumeSingletonScript.gameoptions.FieldNumber < 1)
        {
            VolumeSingletonScript.gameoptions.FieldNumber = 3;
        }
        CheckCF();
    }
    /// <summary>
    /// ShowInterstitial is called before the load, and the Field scene then replaces the menu
    /// scene.
    /// </summary>
    public void PlayBtn()
    {
        ButtonSound();
        GoogleMobileAdsScript.adinstance.ShowInterstitial();
        SceneManager.LoadScene("Field");     
    }
    public void OptionsPress()
    {
        ButtonSound();
        MainMenu.SetActive(false);
        OptionsMenu.SetActive(true);
        VolumeSingletonScript.gameoptions.Buttonstate();
    }

    public void ExitPress()
    {
        Application.Quit();  
    }

    /// <summary>
    /// Acts only while the options panel is open. Both sliders are re-enabled because PrevNext
    /// hides one of them. Save then persists the options changed on this panel.
    /// </summary>
    public void BackPress()
    {
        ButtonSound();
        if (OptionsMenu.activeInHierarchy == true)
        {
            OptionsMenu.SetActive(false);
            GoalSlider.SetActive(true);
            TimerSlider.SetActive(true);
            MainMenu.SetActive(true);
            VolumeSingletonScript.gameoptions.Save();          
        }
    }

    /// <summary>
    /// Toggle callback. Off writes 0 to volumelevel, shows 0 on the slider and locks it. On shows
    /// the stored volumelevel and unlocks the slider, so after an off it starts from 0 unless
    /// volumelevel was changed elsewhere.
    /// </summary>
    public void CheckSound()
    {
        SoundStatus = ToggleSound.GetComponent<Toggle>();

        if (SoundStatus.isOn == true)
        {
            SoundSlider.GetComponent<Slider>().value = VolumeSingletonScript.gameoptions.volumelevel;
            SoundSlider.GetComponent<Slider>().interactable = true;
        }
        else 
        {
            VolumeSingletonScript.gameoptions.volumelevel = 0.0f;
            SoundSlider.GetComponent<Slider>().value = VolumeSingletonScript.gameoptions.volumelevel;
            SoundSlider.GetComponent<Slider>().interactable = false;
        }
    }
        /// <summary>
        /// Stores the toggle state as 1 or 0 in VibrationSend.
        /// </summary>
        public void CheckVibration()
    {
        VibrationStatus = ToggleVibration.GetComponent<Toggle>();
        if (VibrationStatus.isOn == true)
        {
            VolumeSingletonScript.gameoptions.VibrationSend = 1;
        }
        else 
        {
            VolumeSingletonScript.gameoptions.VibrationSend = 0;
        }
    }

    /// <summary>
    /// Slider callback. AudioListener.volume scales all audio, and the level is also kept in
    /// gameoptions.
    /// </summary>
    public void AdjustVolume(float newVolumelevel)
    {
        VolumeSingletonScript.gameoptions.volumelevel = newVolumelevel;
        AudioListener.volume = newVolumelevel;
    }

    /// <summary>
    /// Slider values arrive as float and are stored as they are. The label shows the raw value: a
    /// goal count of 5 shows "5", and a time of 3 shows "3 min".
    /// </summary>
    public void AdjustGoals(float newGoalCount)
    {
        VolumeSingletonScript.gameoptions.Goalcount = newGoalCount;
        GoalTextBox.GetComponent<Text>().text = newGoalCount.ToString();
    }
    public void AdjustTime(float newTimeCount)
    {
        VolumeSingletonScript.gameoptions.Timecount = newTimeCount;
        TimeTextBox.GetComponent<Text>().text = newTimeCount.ToString()+" min";
    }

    /// <summary>
    /// Switches the match mode between 1 (goals) and 2 (timer) and shows only the slider for the
    /// active mode. Any value other than 1 becomes 1.
    /// </summary>
    public void PrevNext()
    {
        if (VolumeSingletonScript.gameoptions.scoreVStime == 1)
        {
            VolumeSingletonScript.gameoptions.scoreVStime = 2;
            scoreVtimeText.GetComponent<Text>().text = "Timer";
            GoalSlider.SetActive(false);
            TimerSlider.SetActive(true);
        }
        else 
        {
            VolumeSingletonScript.gameoptions.scoreVStime = 1;
            scoreVtimeText.GetComponent<Text>().text = "Goals";
            GoalSlider.SetActive(true);
            TimerSlider.SetActive(false);
        }
    }
    /// <summary>
    /// Plays the click clip on the source chosen in Awake. PlayOneShot lets quick clicks overlap
    /// instead of cutting each other off.
    /// </summary>
    public void ButtonSound()
    {
        ButtonSrc.PlayOneShot(ButtonPress);
    }
}
