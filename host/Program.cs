// Stands in for Unity's player: registers the Menu and Field scenes with the engine stand-in, loads
// Menu, runs frames, and turns typed lines into the taps, touches and contacts that a player and the
// physics engine would deliver, printing what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Reads commands from standard input until input ends or the quit flag is set. Each command that
/// acts is followed by one engine frame, so scripts react through Update, coroutines and contact
/// messages before the next line is read.
/// </summary>
public static class Host
{
    const string Usage = "usage: tap NAME | slide NAME VALUE | hold NAME | let NAME | touch [X Y ...] | key escape | "
        + "enter A B | exit A B | hit A B | part A B | put NAME X Y Z | spin NAME X Y Z | push NAME X Y Z | wait SECONDS | show [NAME] | quit";

    /// <summary>The commands whose second word names an object.</summary>
    static readonly string[] Naming = { "tap", "slide", "hold", "let", "enter", "exit", "hit", "part", "put", "spin", "push", "show" };

    /// <summary>
    /// Set by the quit command and by Quit when Application.quitting is raised; it ends the read
    /// loop in Main and cuts short a wait already running.
    /// </summary>
    static bool quit;

    public static int Main(string[] args)
    {
        // Both the default and the current culture are made invariant, so float.Parse reads "0.5"
        // with a dot and printed vectors use dots whatever the machine's locale.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // An optional "--screen WxH" pair sets the screen size before Start, e.g. "--screen
        // 720x1280" gives width 720 and height 1280; without it Screen keeps the size it already
        // has.
        int at = Array.IndexOf(args, "--screen");
        if (at >= 0 && at + 1 < args.Length)
        {
            string[] size = args[at + 1].Split('x');
            Screen.width = int.Parse(size[0]);
            Screen.height = int.Parse(size[1]);
        }
        Start();
        Console.WriteLine("Menu loaded. " + Usage);
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
            Run(line);
        return 0;
    }

    /// <summary>Registers the scenes and loads Menu, as the player does at launch.</summary>
    public static void Start()
    {
        quit = false;
        // Removing the handler before adding it keeps a single subscription when Start runs more
        // than once.
        Application.quitting -= Quit;
        Application.quitting += Quit;
        Scenes.Register();
        SceneManager.LoadScene("Menu");
        // This frame carries out the Menu load, so Menu's scripts have had Awake and Start before
        // the first command arrives.
        Engine.Frame();
    }

    static void Quit() { quit = true; }

    /// <summary>Runs one typed command, then one frame (wait runs as many as its time takes).</summary>
    public static void Run(string line)
    {
        // Runs of spaces collapse, so "tap  Player1" works; a blank line returns at once and runs
        // no frame.
        string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0)
            return;
        // A number float.Parse can't read throws FormatException, which prints the usage instead
        // of ending the program; no frame runs in that case.
        try
        {
            if (!Command(w))
                Console.WriteLine(Usage);
        }
        catch (FormatException)
        {
            Console.WriteLine(Usage);
        }
    }

    static bool Command(string[] w)
    {
        string verb = w[0];
        GameObject a = w.Length > 1 ? Find(w[1]) : null;
        if (verb == "quit" && w.Length == 1)
        {
            quit = true;
            return true;
        }
        if (verb == "wait" && w.Length == 2)
        {
            // Frames are seconds divided by Step and rounded, e.g. "wait 1" runs 1 / 0.02 = 50
            // frames; the count ignores Time.timeScale, which only scales how far game time moves
            // in each frame.
            int frames = (int)Math.Round(float.Parse(w[1]) / Engine.Step);
            for (int i = 0; i < frames && !quit; i++)
                Engine.Frame();
            return true;
        }
        // The word count must be odd: the verb plus X Y pairs, e.g. "touch 100 200 300 400" sets
        // two touches and "touch" alone clears them; the set stays for later frames until the next
        // touch command.
        if (verb == "touch" && w.Length % 2 == 1)
            Engine.SetTouches(Enumerable.Range(0, w.Length / 2).Select(i => new Vector2(float.Parse(w[1 + 2 * i]), float.Parse(w[2 + 2 * i]))).ToArray());
        else if (verb == "key" && w.Length == 2 && w[1] == "escape")
            Engine.PressKey(KeyCode.Escape);
        else if (verb == "show" && w.Length == 1)
        {
            Show();
            return true;
        }
        else if (w.Length > 1 && a == null && Naming.Contains(verb))
        {
            Console.WriteLine("no object named " + w[1]);
            return true;
        }
        else if (verb == "show" && w.Length == 2)
        {
            Transform t = a.transform;
            Rigidbody body = a.GetComponent<Rigidbody>();
            Renderer renderer = a.GetComponent<Renderer>();
            Console.WriteLine(a.name + ": position " + t.position + ", angles " + t.eulerAngles + (body == null ? "" : ", velocity " + body.velocity + ", angular drag " + body.angularDrag)
                + ", tag " + a.tag + (a.activeInHierarchy ? ", active" : ", inactive")
                + (t is RectTransform rect ? ", anchored position " + rect.anchoredPosition + ", size " + rect.sizeDelta : "")
                + (renderer == null ? "" : ", materials " + string.Join(", ", renderer.materials.Select(m => m.name))));
            return true;
        }
        else if (verb == "tap" && w.Length == 2)
            Tap(a);
        else if (verb == "slide" && w.Length == 3 && a.GetComponent<Slider>() != null)
        {
            float value = float.Parse(w[2]);
            if (a.activeInHierarchy && a.GetComponent<Slider>().interactable)
                a.GetComponent<Slider>().value = value;
            else
                Console.WriteLine(a.name + " can't be slid now");
        }
        else if ((verb == "hold" || verb == "let") && w.Length == 2 && Scenes.TouchAreas.ContainsKey(w[1]))
        {
            // Only names registered through Scenes.Area are accepted; hold calls the pointer-down
            // action and let the pointer-up one, and an inactive area is passed over silently
            // though the frame still runs.
            if (a.activeInHierarchy)
                (verb == "hold" ? Scenes.TouchAreas[w[1]].Key : Scenes.TouchAreas[w[1]].Value)();
        }
        else if ((verb == "enter" || verb == "exit" || verb == "hit" || verb == "part") && w.Length == 3)
        {
            GameObject b = Find(w[2]);
            if (b == null)
            {
                Console.WriteLine("no object named " + w[2]);
                return true;
            }
            // enter and exit make trigger contacts, hit and part collision contacts; a begun
            // contact sends Stay each frame until ended with the same kind and the same two
            // objects, in either order.
            if (verb == "enter" || verb == "hit")
                Engine.Begin(a, b, verb == "enter");
            else
                Engine.End(a, b, verb == "exit");
        }
        else if ((verb == "put" || verb == "spin" || verb == "push") && w.Length == 5)
        {
            Vector3 v = new Vector3(float.Parse(w[2]), float.Parse(w[3]), float.Parse(w[4]));
            if (verb == "put")
                a.transform.position = v;
            else if (verb == "spin")
                a.transform.eulerAngles = v;
            else if (a.GetComponent<Rigidbody>() != null)
                a.GetComponent<Rigidbody>().velocity = v;
        }
        else
            return false;
        // Every accepted command that falls through reaches here, so each is followed by exactly
        // one frame; quit, wait, show and the missing-object replies return earlier.
        Engine.Frame();
        return true;
    }

    /// <summary>An active object of that name first, else any.</summary>
    static GameObject Find(string name)
    {
        // Where names repeat, an active object wins so commands reach the one on screen; an
        // inactive match is still returned so tap and slide can say it can't be used now.
        return Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy) ?? Engine.Objects.FirstOrDefault(o => o.name == name);
    }

    /// <summary>A button calls its handler while active and interactable; a toggle flips.</summary>
    static void Tap(GameObject o)
    {
        Selectable control = o.GetComponent<Selectable>();
        // Only Buttons and Toggles can be tapped; a Slider is refused here and is moved with slide
        // instead. A toggle is flipped by assigning isOn rather than through a click.
        if (!o.activeInHierarchy || !(control is Button || control is Toggle) || !control.interactable)
            Console.WriteLine(o.name + " can't be tapped now");
        else if (control is Button)
            ((Button)control).onClick.Invoke();
        else
            ((Toggle)control).isOn = !((Toggle)control).isOn;
    }

    /// <summary>Each active control and label, the time scale and the camera.</summary>
    static void Show()
    {
        foreach (GameObject o in Engine.Objects.Where(o => o.activeInHierarchy && (o.GetComponent<Graphic>() != null || o.GetComponent<Selectable>() != null)))
        {
            string line = "  " + o.name;
            Text text = o.GetComponent<Text>();
            Image image = o.GetComponent<Image>();
            Toggle toggle = o.GetComponent<Toggle>();
            Slider slider = o.GetComponent<Slider>();
            Button button = o.GetComponent<Button>();
            if (text != null)
                line += ": \"" + text.text + "\"" + (text.color.r == 1f && text.color.g == 1f ? "" : " " + text.color);
            if (image != null && image.color.r != 1f)
                line += " " + image.color;
            if (toggle != null)
                line += toggle.isOn ? " [on]" : " [off]";
            if (slider != null)
                line += " = " + slider.value + (slider.interactable ? "" : " (disabled)");
            if (button != null && !button.interactable)
                line += " (disabled)";
            Console.WriteLine(line);
        }
        Console.WriteLine("time scale " + Time.timeScale);
        Camera cam = Camera.main;
        if (cam != null)
            Console.WriteLine("camera at " + cam.transform.position + ", angles " + cam.transform.eulerAngles);
    }
}
