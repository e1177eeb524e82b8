// Stands in for Unity's player: the two scenes of the build, Menu (index 0) and Field (index 1),
// built in code as their scene files would set them up. Clips, materials and images are blank
// placeholders with names; every control is bound to its handler as the scene binds it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using CnControls;

/// <summary>
/// Each builder runs when Engine loads its scene and makes its objects and listeners anew, so two
/// loads of the same scene share nothing but TouchAreas.
/// </summary>
public static class Scenes
{
    /// <summary>Touch areas by name: pointer down and pointer up.</summary>
    public static readonly Dictionary<string, KeyValuePair<UnityAction, UnityAction>> TouchAreas = new Dictionary<string, KeyValuePair<UnityAction, UnityAction>>();

    public static void Register()
    {
        // The build index given here is what OnLevelWasLoaded receives on every load after the
        // first.
        Engine.AddScene("Menu", 0, Menu);
        Engine.AddScene("Field", 1, Field);
    }

    /// <summary>
    /// The parent is set before the position, so position is the world position passed in; the tag
    /// changes only when one is given, and activation is applied last.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = null, Vector3 position = default(Vector3))
    {
        GameObject o = new GameObject(name);
        if (parent != null)
            o.transform.parent = parent.transform;
        o.transform.position = position;
        if (tag != null)
            o.tag = tag;
        o.SetActive(active);
        return o;
    }

    /// <summary>
    /// Every UI builder below starts from this one: Make plus a RectTransform.
    /// </summary>
    static GameObject Ui(string name, GameObject parent, bool active = true)
    {
        GameObject o = Make(name, parent, active);
        o.AddComponent<RectTransform>();
        return o;
    }

    /// <summary>
    /// The Image makes the object a Graphic, so the show command lists it.
    /// </summary>
    static GameObject Img(string name, GameObject parent, bool active = true)
    {
        GameObject o = Ui(name, parent, active);
        o.AddComponent<Image>();
        return o;
    }

    static GameObject Label(string name, GameObject parent, string text, bool active = true)
    {
        GameObject o = Ui(name, parent, active);
        o.AddComponent<Text>().text = text;
        return o;
    }

    /// <summary>
    /// The button sits on an Img, and the handler is attached once as its click listener, which the
    /// tap command invokes.
    /// </summary>
    static GameObject Btn(string name, GameObject parent, UnityAction onClick, bool active = true)
    {
        GameObject o = Img(name, parent, active);
        o.AddComponent<Button>().onClick.AddListener(onClick);
        return o;
    }

    /// <summary>
    /// The listener drops the new bool, so onChange takes no argument.
    /// </summary>
    static GameObject Tgl(string name, GameObject parent, UnityAction onChange)
    {
        GameObject o = Ui(name, parent);
        o.AddComponent<Toggle>().onValueChanged.AddListener(on => onChange());
        return o;
    }

    /// <summary>
    /// The value is set to min before the listener is attached, so that first assignment cannot
    /// reach onChange; whole keeps the slider to integers.
    /// </summary>
    static GameObject Sld(string name, GameObject parent, float min, float max, bool whole, UnityAction<float> onChange)
    {
        GameObject o = Ui(name, parent);
        Slider slider = o.AddComponent<Slider>();
        slider.minValue = min;
        slider.maxValue = max;
        slider.wholeNumbers = whole;
        slider.value = min;
        slider.onValueChanged.AddListener(onChange);
        return o;
    }

    /// <summary>
    /// The action pair is registered under the object's own name, which is how hold and let in Host
    /// find both.
    /// </summary>
    static GameObject Area(string name, GameObject parent, UnityAction down, UnityAction up)
    {
        TouchAreas[name] = new KeyValuePair<UnityAction, UnityAction>(down, up);
        return Img(name, parent);
    }

    static void Menu()
    {
        // Each scene makes its own camera tagged MainCamera.
        Make("Main Camera", tag: "MainCamera").AddComponent<Camera>();

        // Menu's objects, this one included, are destroyed when Field loads unless Engine.Keep has
        // marked their root; these are the option values the menu starts from.
        VolumeSingletonScript options = Make("VolumeSingleton").AddComponent<VolumeSingletonScript>();
        options.volumelevel = 1f;
        options.Goalcount = 5f;
        options.Timecount = 3f;
        options.VibrationSend = 1;
        options.scoreVStime = 1;
        options.FieldNumber = 1;
        options.ControlType = 1;
        options.diffLevel = 1;
        Make("GoogleMobileAds").AddComponent<GoogleMobileAdsScript>();

        // The four panels hang under Canvas and only MainMenu starts active; every handler bound
        // below is a method of m.
        MainMenuScript m = Make("MainMenuScript").AddComponent<MainMenuScript>();
        GameObject canvas = Ui("Canvas", null);

        m.MainMenu = Ui("MainMenu", canvas);
        Btn("Player1", m.MainMenu, m.Player1Press);
        Btn("Player2", m.MainMenu, m.Player2Press);
        m.OptionsBtn = Btn("OptionsBtn", m.MainMenu, m.OptionsPress);
        m.ExitBtn = Btn("ExitBtn", m.MainMenu, m.ExitPress);

        m.DiffMenu = Ui("DiffMenu", canvas, false);
        Btn("Easy", m.DiffMenu, m.DiffEasyChoice);
        Btn("Normal", m.DiffMenu, m.DiffNormalChoice);
        Btn("Hard", m.DiffMenu, m.DiffHardChoice);
        Btn("DiffBack", m.DiffMenu, m.DiffBackBtn);

        m.ControlChoice = Ui("ControlChoice", canvas, false);
        // Label returns the text object, which is the one stored, while its parent is the
        // ControlButton that carries CtrlTypeBtn.
        m.ControlText = Label("ControlText", Btn("ControlButton", m.ControlChoice, m.CtrlTypeBtn), "Type 1");
        // Of the control pictures and of the pitch pictures, only the first of each starts active.
        m.FingerImage = Img("FingerImage", m.ControlChoice);
        m.JoystickImage = Img("JoystickImage", m.ControlChoice, false);
        Btn("FieldLeft", m.ControlChoice, m.FieldBtnLeft);
        Btn("FieldRight", m.ControlChoice, m.FieldBtnRight);
        m.FieldText = Label("FieldText", m.ControlChoice, "Classic");
        m.FieldImage1 = Img("FieldImage1", m.ControlChoice);
        m.FieldImage2 = Img("FieldImage2", m.ControlChoice, false);
        m.FieldImage3 = Img("FieldImage3", m.ControlChoice, false);
        // Each buy button sits on its pitch's image, so it hides with it.
        m.Unlocked2Button = Btn("Unlocked2Button", m.FieldImage2, m.UnlockedBtn2press, false);
        m.Unlocked3Button = Btn("Unlocked3Button", m.FieldImage3, m.UnlockedBtn3press, false);
        // LockedImg starts hidden with an empty LockedText inside.
        m.LockedImg = Img("LockedImg", m.ControlChoice, false);
        m.LockedText = Label("LockedText", m.LockedImg, "");
        m.PlayButton = Btn("PlayButton", m.ControlChoice, m.PlayBtn);
        Btn("CtrlBack", m.ControlChoice, m.CtrlBackBtn);

        m.OptionsMenu = Ui("OptionsMenu", canvas, false);
        m.ToggleSound = Tgl("SoundToggle", m.OptionsMenu, m.CheckSound);
        m.SoundSlider = Sld("VolumeSlider", m.OptionsMenu, 0f, 1f, false, m.AdjustVolume);
        m.ToggleVibration = Tgl("VibrationToggle", m.OptionsMenu, m.CheckVibration);
        // As with ControlText, the "Goals" label sits inside the ModeSwitch button and is tagged
        // WCCtext after it is made.
        m.scoreVtimeText = Label("scoreVtimeText", Btn("ModeSwitch", m.OptionsMenu, m.PrevNext), "Goals");
        m.scoreVtimeText.tag = "WCCtext";
        // Both sliders run from 1 to 10 in whole steps and start at 1; their text boxes are
        // children, so they hide with them.
        m.GoalSlider = Sld("GoalSlider", m.OptionsMenu, 1f, 10f, true, m.AdjustGoals);
        m.GoalTextBox = Label("GoalTextBox", m.GoalSlider, "");
        m.TimerSlider = Sld("TimerSlider", m.OptionsMenu, 1f, 10f, true, m.AdjustTime);
        m.TimeTextBox = Label("TimeTextBox", m.TimerSlider, "");
        Btn("OptionsBack", m.OptionsMenu, m.BackPress);

        m.MenuAudio = Make("MenuAudio");
        m.MenuAudio.AddComponent<AudioSource>();
        m.MenuAudio.AddComponent<AudioSource>();
        m.ButtonPress = new AudioClip("ButtonPress");

        // The song credit sits directly under Canvas, outside every panel, so it shows whichever
        // panel is open.
        m.SongImg = Img("SongImg", canvas);
        m.SongText = Label("SongText", m.SongImg, "Song credit");
    }

    /// <summary>
    /// The Renderer's material array repeats one material in every slot, e.g. materials 4 gives
    /// each player four "Figure" slots.
    /// </summary>
    static GameObject Body(string name, GameObject parent, string tag, Vector3 position, int materials, Material material)
    {
        GameObject o = Make(name, parent, tag: tag, position: position);
        o.AddComponent<Collider>();
        o.AddComponent<Renderer>().materials = Enumerable.Repeat(material, materials).ToArray();
        return o;
    }

    static void Field()
    {
        // The camera comes first because GoalKeeperControls later reads Camera.main, which needs a
        // camera tagged MainCamera to exist.
        Make("Main Camera", tag: "MainCamera").AddComponent<Camera>();
        GameObject canvas = Ui("Canvas", null);
        Material figure = new Material("Figure");

        // The ball starts 1.17 above the centre and is tagged Ball.
        GameObject ball = Make("Ball", tag: "Ball", position: new Vector3(0f, 1.17f, 0f));
        Rigidbody ballR = ball.AddComponent<Rigidbody>();
        ball.AddComponent<Collider>();
        AudioSource[] ballAudio = new AudioSource[5];
        // Five AudioSources, one per impact sound, handed out in the order field, floor, box,
        // goal, player.
        for (int i = 0; i < 5; i++)
            ballAudio[i] = ball.AddComponent<AudioSource>();
        AngDragCol drag = ball.AddComponent<AngDragCol>();
        drag.BallRigidbody = ballR;
        drag.FieldImpactSfx = new AudioClip("FieldImpact");
        drag.FieldImpactAudio = ballAudio[0];
        drag.FloorImpactSfx = new AudioClip("FloorImpact");
        drag.FloorImpactAudio = ballAudio[1];
        drag.BoxImpactSfx = new AudioClip("BoxImpact");
        drag.BoxImpactAudio = ballAudio[2];
        drag.GoalImpactSfx = new AudioClip("GoalImpact");
        drag.GoalImpactAudio = ballAudio[3];
        drag.PlayerImpactSfx = new AudioClip("PlayerImpact");
        drag.PlayerImpactAudio = ballAudio[4];

        FieldSetting setting = Make("FieldSetting").AddComponent<FieldSetting>();
        setting.GreenT = new Material("GreenT");
        setting.RedT = new Material("RedT");
        setting.Field2Mat = new Material("Field2Mat");
        setting.FieldUP2Mat = new Material("FieldUP2Mat");
        setting.Field3Mat = new Material("Field3Mat");
        setting.FieldUP3Mat = new Material("FieldUP3Mat");
        // The object named FieldBaseUP is stored in FieldBaseUP2; both bases sit at the origin
        // with one material each, and the three FieldSets start inactive.
        setting.FieldBase = Body("FieldBase", null, "Untagged", Vector3.zero, 1, new Material("Field1Mat"));
        setting.FieldBaseUP2 = Body("FieldBaseUP", null, "Untagged", Vector3.zero, 1, new Material("FieldUP1Mat"));
        setting.FieldSet1 = Make("FieldSet1", active: false);
        setting.FieldSet2 = Make("FieldSet2", active: false);
        setting.FieldSet3 = Make("FieldSet3", active: false);
        // Goal bodies stand at z -20 and 20, the floor lies at y -2 tagged Floor, and the Box sits
        // at the origin tagged Box.
        Body("Goal1", null, "Untagged", new Vector3(0f, 1f, -20f), 1, figure);
        Body("Goal2", null, "Untagged", new Vector3(0f, 1f, 20f), 1, figure);
        Body("Floor", null, "Floor", new Vector3(0f, -2f, 0f), 1, figure);
        Body("Box", null, "Box", Vector3.zero, 1, figure);

        // The rolling sound lives on FieldBase, whose AudioSource gets the same clip as the
        // script.
        RollingBallSfxScript rolling = setting.FieldBase.AddComponent<RollingBallSfxScript>();
        rolling.TheBallr = ballR;
        rolling.RollingBallSfx = new AudioClip("RollingBall");
        setting.FieldBase.AddComponent<AudioSource>().clip = rolling.RollingBallSfx;

        // Figures two levels under Teams, their rod triggers under ChTriggers: team 1 (A, the
        // player's) from -z, team 2 (B, the AI's) mirrored, in rows of 2, 5 and 3.
        GameObject teams = Make("Teams", tag: "Teams");
        GameObject triggers = Make("ChTriggers", tag: "ChTriggers");
        GameObject spheres = Make("Spheres");
        // Index i picks the row and place, and team 2 negates both x and z: i = 2 gives PlayerA3
        // at (-8, 1, -3) and PlayerB3 at (8, 1, 3).
        float[] rowZ = { -12f, -12f, -3f, -3f, -3f, -3f, -3f, 7f, 7f, 7f };
        float[] rowX = { -3f, 3f, -8f, -4f, 0f, 4f, 8f, -6f, 0f, 6f };
        setting.Team1players = new GameObject[10];
        setting.Team2players = new GameObject[10];
        setting.Team1spheres = new GameObject[10];
        setting.Team2spheres = new GameObject[10];
        for (int t = 0; t < 2; t++)
        {
            GameObject team = Make("Team" + (t + 1), teams);
            string side = t == 0 ? "A" : "B";
            for (int i = 0; i < 10; i++)
            {
                Vector3 at = new Vector3(t == 0 ? rowX[i] : -rowX[i], 1f, t == 0 ? rowZ[i] : -rowZ[i]);
                // Player, sphere and rod trigger share one position; the player has four material
                // slots and the sphere one, and the trigger, e.g. A3Rig, is named and tagged alike
                // with a Collider but no Renderer.
                GameObject player = Body("Player" + side + (i + 1), team, "Untagged", at, 4, figure);
                GameObject sphere = Body("Sphere" + side + (i + 1), spheres, "Untagged", at, 1, figure);
                Make(side + (i + 1) + "Rig", triggers, tag: side + (i + 1) + "Rig", position: at).AddComponent<Collider>();
                (t == 0 ? setting.Team1players : setting.Team2players)[i] = player;
                (t == 0 ? setting.Team1spheres : setting.Team2spheres)[i] = sphere;
            }
        }

        // Keepers slide within z -16.5..-14 and 14..16.5 and turn within 90..270, starting upright.
        GameObject[] keepers = new GameObject[2], bodies = new GameObject[2];
        for (int k = 0; k < 2; k++)
        {
            string n = "GoalKeeper0" + (k + 1);
            // Keeper 1 starts at z -16.5 and keeper 2 at 16.5, both turned 180 degrees about z;
            // body and trigger are children placed at the keeper's own position.
            keepers[k] = Make(n, position: new Vector3(0f, 1f, k == 0 ? -16.5f : 16.5f));
            keepers[k].transform.rotation = Quaternion.Euler(0f, 0f, 180f);
            bodies[k] = Body(n + "Body", keepers[k], "Untagged", keepers[k].transform.position, 2, figure);
            GameObject trigger = Make("GK" + (k + 1) + "Trigger", keepers[k], position: keepers[k].transform.position);
            trigger.AddComponent<Collider>();
            // The keepers differ only in trigger script, GK1Trigger on keeper 1 and GK2Trigger on
            // keeper 2, each given the ball, its own body and its own impact clip.
            if (k == 0)
            {
                GK1Trigger gk = trigger.AddComponent<GK1Trigger>();
                gk.TheBallr = ballR; gk.TheBall = ball; gk.GoalKeeperBody = bodies[k]; gk.GKImpactSfx = new AudioClip("GKImpact");
            }
            else
            {
                GK2Trigger gk = trigger.AddComponent<GK2Trigger>();
                gk.TheBallr = ballR; gk.TheBall = ball; gk.GoalKeeperBody = bodies[k]; gk.GKImpactSfx = new AudioClip("GKImpact");
            }
        }
        // FieldSetting holds the bodies, while GoalKeeperControls and the AI get the parent
        // objects that carry them.
        setting.Goalkeeper1 = bodies[0];
        setting.Goalkeeper2 = bodies[1];

        GoalKeeperControls controls = Make("GoalKeeperControls").AddComponent<GoalKeeperControls>();
        controls.mainCamera = Camera.main;
        controls.GoalKeeper01 = keepers[0];
        controls.GoalKeeper02 = keepers[1];
        controls.GKFImpactSfx = new AudioClip("GKFImpact");
        controls.GKFImpactAudio = controls.gameObject.AddComponent<AudioSource>();
        // ButtonImage1's actions reach controls only through TouchAreas, while ButtonImageAI is
        // also stored on controls.
        Area("ButtonImage1", canvas, controls.OnTouchDown1, controls.OnTouchUp1);
        controls.ButtonImageAI = Area("ButtonImageAI", canvas, controls.OnTouchDown2, controls.OnTouchUp2);
        Img("SimpleJoystick", canvas).AddComponent<SimpleJoystick>();

        // The AI drives keeper 2 and sees team 2's players B1 to B10 in array order.
        GKAIscript ai = Make("AI", tag: "AI").AddComponent<GKAIscript>();
        ai.RedGK = keepers[1];
        ai.RedGKbody = bodies[1];
        ai.TheBall = ball;
        ai.BallRigidbody = ballR;
        GameObject[] b = setting.Team2players;
        ai.PlayerB1 = b[0]; ai.PlayerB2 = b[1]; ai.PlayerB3 = b[2]; ai.PlayerB4 = b[3]; ai.PlayerB5 = b[4];
        ai.PlayerB6 = b[5]; ai.PlayerB7 = b[6]; ai.PlayerB8 = b[7]; ai.PlayerB9 = b[8]; ai.PlayerB10 = b[9];
        ai.SpringSfx = new AudioClip("Spring");
        ai.SpringAudio = ai.gameObject.AddComponent<AudioSource>();

        // The scores, timer text and end screen are made before the goal and timer scripts that
        // show them; the timer panel, goal image, end screen and every result image in it start
        // hidden.
        GameObject p1Score = Label("P1Score", canvas, "");
        GameObject p2Score = Label("P2Score", canvas, "");
        GameObject theTimer = Ui("theTimer", canvas, false);
        GameObject timerText = Label("TimerText", theTimer, "");
        GameObject goalImg = Img("GoalImg", canvas, false);
        InGameMenuScript menu = Make("InGameMenuScript").AddComponent<InGameMenuScript>();
        GameObject end = Ui("EndGameScreen", canvas, false);
        GameObject youWin = Img("YouWinImg", end, false), p1Wins = Img("P1WinsImg", end, false);
        GameObject youLose = Img("YouLoseImg", end, false), p2Wins = Img("P2WinsImg", end, false);
        GameObject draw = Img("DrawImg", end, false);
        GameObject coinImage = Img("CoinImage", end, false);
        GameObject coinText = Label("CoinText", coinImage, "");
        // The end screen's buttons share their handlers with Restart and Quit in the pause menu.
        Btn("EndRestart", end, menu.OnRestartPress);
        Btn("EndQuit", end, menu.OnQuitPress);

        // GTrigger1 stands just behind the goal at z 20 and drives P1Score, GTrigger2 behind the
        // goal at -20 drives P2Score; goal 2 also holds GTrigger1.
        GoalScript1 goal1 = Make("GTrigger1", position: new Vector3(0f, 1f, 20.5f)).AddComponent<GoalScript1>();
        goal1.gameObject.AddComponent<Collider>();
        goal1.ball = ball; goal1.ballR = ballR; goal1.P1Score = p1Score; goal1.EndGameScreen = end;
        goal1.YouWinImg = youWin; goal1.P1WinsImg = p1Wins; goal1.GoalImg = goalImg; goal1.CoinImage = coinImage; goal1.CoinText = coinText;
        GoalScript2 goal2 = Make("GTrigger2", position: new Vector3(0f, 1f, -20.5f)).AddComponent<GoalScript2>();
        goal2.gameObject.AddComponent<Collider>();
        goal2.ball = ball; goal2.ballR = ballR; goal2.P2Score = p2Score; goal2.EndGameScreen = end; goal2.GTrigger1 = goal1.gameObject;
        goal2.YouLoseImg = youLose; goal2.P2WinsImg = p2Wins; goal2.GoalImg = goalImg; goal2.CoinImage = coinImage; goal2.CoinText = coinText;

        // The timer gets both goal triggers and the same end-screen images as the goal scripts.
        TimerScript timer = Make("TimerScript").AddComponent<TimerScript>();
        timer.theTimer = theTimer; timer.TimerText = timerText; timer.GTrigger1 = goal1.gameObject; timer.GTrigger2 = goal2.gameObject;
        timer.Ball = ball; timer.EndGameScreen = end; timer.YouWinImg = youWin; timer.P1WinsImg = p1Wins;
        timer.YouLoseImg = youLose; timer.P2WinsImg = p2Wins; timer.DrawImg = draw; timer.CoinImage = coinImage; timer.CoinText = coinText;

        OutOfBounds outOfBounds = Make("OutOfBounds").AddComponent<OutOfBounds>();
        outOfBounds.ball = ball;
        outOfBounds.ballR = ballR;

        CamScript cam = Make("CamScript").AddComponent<CamScript>();
        // The camera button is stored on CamScript and calls CycleCam.
        cam.CameraButton = Btn("CameraButton", canvas, cam.CycleCam);

        // The pause button is always shown; its menu starts hidden, with Resume, Restart and Quit
        // bound to InGameMenuScript.
        Btn("PauseButton", canvas, menu.OnPausePress);
        menu.PauseMenu = Ui("PauseMenu", canvas, false);
        Btn("Resume", menu.PauseMenu, menu.OnResumePress);
        Btn("Restart", menu.PauseMenu, menu.OnRestartPress);
        Btn("Quit", menu.PauseMenu, menu.OnQuitPress);
    }
}
