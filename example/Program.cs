// The engine's part, done by hand on the engine stand-in: builds the game scene in code, runs frames,
// and turns typed lines into button clicks and trigger events.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the GameController of the current scene in game, which Build replaces each time scene 1 is
/// loaded; every command and every view goes through it.
/// </summary>
public static class Program
{
    /// <summary>
    /// Seconds of game time per frame: wait 1 runs round(1 / 0.03) = 33 frames of this length.
    /// </summary>
    public const float FrameLength = 0.03f;
    public static GameController game;
    /// <summary>
    /// These names are sent as messages to every component of the GameController object. A name
    /// with no matching method there does nothing.
    /// </summary>
    static readonly string[] Buttons = { "StartGame", "Skip", "Pause", "Resume", "Restart", "MainMenu", "Next", "attachdetatchbucket" };
    /// <summary>
    /// Panels are made in this order, so Show relies on index 2 being the result panel.
    /// </summary>
    static readonly string[] PanelNames = { "Hud", "Pause", "Result", "Fail", "Start", "Panel5", "Dashboard" };

    /// <summary>
    /// Takes up to two integer arguments, the level and then the vehicle. A non-number makes
    /// int.Parse throw before any scene exists.
    /// </summary>
    public static void Main(string[] args)
    {
        // The main menu's choice, then the game scene that it loads.
        if (args.Length > 0)
        {
            PlayerPrefs.SetInt("Selectedlevel", int.Parse(args[0]));
        }
        if (args.Length > 1)
        {
            PlayerPrefs.SetInt("Vehicle", int.Parse(args[1]));
        }
        // Loading scene 1 removes every object and pending call, then records scene 1 as asked
        // for. The LoadScene call after it therefore builds the scene and runs its first frame.
        Application.LoadLevel(1);
        LoadScene();
        Console.WriteLine("Type a button's name, wait SECONDS, enter, exit, crash or gizmos.");
        Console.WriteLine(Show());
        string line;
        // Reads until input ends. A line may lead a script to ask for a scene; LoadScene returns
        // false for the main menu, and that ends the program.
        while ((line = Console.ReadLine()) != null)
        {
            Do(line);
            if (!LoadScene())
            {
                return;
            }
            Console.WriteLine(Show());
        }
    }

    /// <summary>
    /// Loads the scene that a script asked for: scene 1 is built anew and runs its first frame.
    /// </summary>
    public static bool LoadScene()
    {
        // Any other value, including -1 while nothing was asked for, leaves the current scene as
        // it is and returns true.
        if (Application.levelToLoad == 0)
        {
            Console.WriteLine("The main menu (scene 0) is not part of this code.");
            return false;
        }
        if (Application.levelToLoad == 1)
        {
            // Reset before building so that the next check does not build again. A script that
            // asks for scene 1 during this first frame sets the value anew, and the scene is
            // rebuilt after the next line.
            Application.levelToLoad = -1;
            Build();
            Engine.Frame(FrameLength);
        }
        return true;
    }

    public static void Run(float seconds)
    {
        // 0.5 seconds gives round(16.7) = 17 frames. Anything under 0.015 seconds, or negative,
        // runs no frame.
        for (int i = 0; i < Math.Round(seconds / FrameLength); i++)
        {
            Engine.Frame(FrameLength);
        }
    }

    public static GameObject Panel()
    {
        // The HeliControls1 buttons sit on HelicopterControls, a child of Controls[0].
        return game.Controls[0].GetComponent<HeliControls>().HelicopterControls;
    }

    public static void Do(string line)
    {
        // Runs of spaces count as one separator. An empty line yields the command "", which
        // matches nothing and prints nothing.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length > 0 ? words[0] : "";
        // Both are looked up for every line before the command is known, so HeliSelected and
        // Levelno must be valid indexes even for a line that uses neither.
        Collider heli = game.Helicopter[game.HeliSelected].GetComponent<Collider>();
        GameObject zone = game.Levels[game.Levelno].transform.GetChild(0).gameObject;
        // The invariant culture reads "1.5" the same way on every machine. A wait without a
        // readable number falls through to the later checks.
        if (command == "wait" && words.Length > 1 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            Run(seconds);
        }
        else if (command == "enter" || command == "exit")
        {
            // Acts as the physics engine would: the current level's landing zone gets the
            // helicopter's collider. Nothing happens while that level object is inactive.
            zone.SendMessage(command == "enter" ? "OnTriggerEnter" : "OnTriggerExit", heli);
        }
        else if (command == "crash")
        {
            // Child 0 of Cagepos[0] is the Cage built with CageCollission; it receives an empty
            // Collision.
            game.Cagepos[0].transform.GetChild(0).gameObject.SendMessage("OnCollisionEnter", new Collision());
        }
        else if (command == "gizmos")
        {
            Gizmos.drawn.Clear();
            game.Arrow.GetComponent<Arrow>().Pathtofollow.gameObject.SendMessage("OnDrawGizmos");
            Gizmos.drawn.ForEach(Console.WriteLine);
        }
        else if (Buttons.Contains(command))
        {
            game.gameObject.SendMessage(command);
        }
        else if (typeof(HeliControls1).GetMethod(command, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) != null)
        {
            Panel().SendMessage(command);
        }
        else if (command != "")
        {
            Console.WriteLine("Unknown line: " + line);
        }
    }

    static string Names(IEnumerable<GameObject> objects)
    {
        return string.Join(" ", objects.Where(o => o.activeInHierarchy).Select(o => o.name));
    }

    /// <summary>
    /// What a player would see.
    /// </summary>
    public static string Show()
    {
        Text[] dashboard = { game.HeliDashboardAltitude, game.HeliDashboardAirSpeed, game.HeliDashboardGyroscopeDegree, game.HeliDashboardPitchDegree, game.HeliDashboardYawTorque, game.HeliDashboardRollTorque };
        // The load's position comes from the rope script's static instance, which its Awake sets
        // when Build adds it.
        string view = "panels: " + Names(game.Panels) + " | controls: " + Names(game.Controls.Append(Panel())) + " | camera: " + Names(game.Cameras)
            + "\ntime " + game.Timetext.text + " | " + game.Objectivetext.text
            + "\naltitude " + string.Join(" | ", dashboard.Select(t => t.text.Replace('\n', ' ')))
            + "\nhelicopter " + game.Helicopter[game.HeliSelected].transform.position + " | load " + RopeControllerRealisticNoSpring._instance.whatIsHangingFromTheRope.position;
        if (game.Arrow.activeInHierarchy)
        {
            view += " | arrow heading " + (int)game.Arrow.transform.eulerAngles.y;
        }
        if (game.parkingslider.gameObject.activeInHierarchy)
        {
            // The cast truncates, so a fill of 0.456 shows as 45%.
            view += "\nparking " + (int)(game.parkingslider.fillAmount * 100) + "%";
        }
        if (game.Panels[2].activeInHierarchy)
        {
            view += "\nscore " + game.Scoretext.text + " | time taken " + game.TimeTakentext.text + " | total score " + game.TotalScoretext.text;
        }
        return view;
    }

    /// <summary>
    /// The position is set before the parent, and a new parent keeps the world position, so x, y
    /// and z are world coordinates. Activation comes last so that Wake sees the parent's state.
    /// </summary>
    static GameObject Make(string name, bool active, GameObject parent = null, float x = 0f, float y = 0f, float z = 0f)
    {
        GameObject obj = new GameObject(name);
        obj.transform.position = new Vector3(x, y, z);
        obj.transform.parent = parent?.transform;
        obj.SetActive(active);
        return obj;
    }

    static Text Label(string name)
    {
        return Make(name, true).AddComponent<Text>();
    }

    /// <summary>
    /// Scene 1, as the scene file would hold it, with plain objects and no art.
    /// </summary>
    static void Build()
    {
        // GameController's Awake runs at once, since its object is active, and so before the
        // fields below are set. Its Start runs only in the first frame, after Build has filled
        // them.
        GameObject controller = Make("GameController", true);
        game = controller.AddComponent<GameController>();
        RopeControllerRealisticNoSpring rope = controller.AddComponent<RopeControllerRealisticNoSpring>();
        // Disabled so that its Update does not run until a level enables it.
        // whatTheRopeIsConnectedTo is left unset here.
        rope.enabled = false;
        rope.whatIsHangingFromTheRope = Make("Bucket", true, null, 20f, 0f, 40f).transform;
        game.SourceAudio = controller.AddComponent<AudioSource>();
        // 22050 samples at 44100 Hz give a clip 0.5 seconds long. The crash clip below, 88200
        // samples, lasts 2 seconds.
        game.Cagesound = AudioClip.Create("Cage", 22050, 1, 44100, false);
        game.Panels = PanelNames.Select(n => Make(n, false)).ToArray();
        GameObject controls = Make("Controls", false);
        HeliControls heliControls = controls.AddComponent<HeliControls>();
        // Active itself but under the inactive Controls, so the Awake of HeliControls1 waits until
        // Controls is activated.
        heliControls.HelicopterControls = Make("HelicopterControls", true, controls);
        heliControls.HelicopterControls.AddComponent<HeliControls1>();
        game.Controls = new[] { controls, Make("AttachButton", false) };

        game.Helipos = new[] { Make("Helipos", true, null, 0f, 10f, 0f), Make("Helipos1", true, null, 0f, 10f, 0f), Make("Helipos2", true, null, -40f, 15f, 10f) };
        game.Cagepos = new[] { Make("Cagepos", true), Make("Cagepos1", true, null, 10f, 0f, 30f), Make("Cagepos2", true, null, -30f, 0f, 40f) };
        GameObject cage = Make("Cage", true, game.Cagepos[0]);
        cage.AddComponent<BoxCollider>();
        cage.AddComponent<CageCollission>();
        game.Helicopter = new GameObject[2];
        game.ropes = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            // Both helicopters start inactive under Helipos[0] at world (0, 10, 0). Their bodies
            // are not kinematic, so the frame's physics step moves whichever one is active.
            GameObject heli = Make("Helicopter" + i, false, game.Helipos[0], 0f, 10f, 0f);
            heli.tag = "Player";
            heli.AddComponent<Rigidbody>();
            heli.AddComponent<BoxCollider>();
            heli.AddComponent<ChopperController>().EngineCrashSound = AudioClip.Create("EngineCrash", 88200, 1, 44100, false);
            Make("Rotor", false, heli, 0f, 10f, 0f);
            // The rope's top point, one unit below the helicopter's origin; it moves with the
            // helicopter.
            game.ropes[i] = Make("RopePoint", true, heli, 0f, 9f, 0f);
            game.Helicopter[i] = heli;
        }
        game.Cams = Make("Cams", true);
        game.Cameras = Enumerable.Range(0, 3).Select(i => Make("Camera" + i, false, game.Cams)).ToArray();
        game.Arrow = Make("Arrow", false, game.Cams);
        GameObject path = Make("Path", true);
        for (int i = 0; i < 4; i++)
        {
            // The path points are (0, 5, 0), (10, 5, 20), (20, 5, 40) and (30, 5, 60), in child
            // order.
            Make("Point" + i, true, path, 10f * i, 5f, 20f * i);
        }
        game.Arrow.AddComponent<Arrow>().Pathtofollow = path.AddComponent<Gizmopathscript>();
        game.Animals = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            game.Animals[i] = Make("Animal" + i, false, null, 20f, 0f, 40f);
            game.Animals[i].AddComponent<AudioSource>().enabled = false;
        }

        game.Timetext = Label("Timetext");
        game.Objectivetext = Label("Objectivetext");
        game.HeliDashboardAltitude = Label("Altitude");
        game.HeliDashboardAirSpeed = Label("AirSpeed");
        game.HeliDashboardGyroscopeDegree = Label("GyroscopeDegree");
        game.HeliDashboardPitchDegree = Label("PitchDegree");
        game.HeliDashboardYawTorque = Label("YawTorque");
        game.HeliDashboardRollTorque = Label("RollTorque");
        game.Scoretext = Label("Scoretext");
        game.TimeTakentext = Label("TimeTakentext");
        game.TotalScoretext = Label("TotalScoretext");
        game.parkingslider = Make("ParkingGauge", false).AddComponent<Image>();
        game.Skipbutton = Make("Skipbutton", true);

        // Even levels are lifts, odd ones carries; each holds its landing zone as child 0.
        game.Levels = new GameObject[16];
        game.LevelsTime = new int[16];
        game.Levelobjective = new string[16];
        for (int i = 0; i < 16; i++)
        {
            game.Levels[i] = Make("Level" + i, false);
            // Integer division pairs the levels: 0 and 1 put the zone at z 40, 2 and 3 at z 50,
            // and so on up to 14 and 15 at z 110.
            GameObject zone = Make("Completetriger", true, game.Levels[i], 20f, 0f, 40f + 10f * (i / 2));
            zone.AddComponent<BoxCollider>();
            zone.AddComponent<HeliTrigger>();
            // dynamic lets the same field names be set on either manager type. The names are bound
            // only at run time, so a misspelt one fails only when Build runs.
            dynamic manager = i % 2 == 0 ? game.Levels[i].AddComponent<LevelManager1>() : game.Levels[i].AddComponent<LevelManager2>();
            // The value alternates by pair: levels 0 and 1 get 0, levels 2 and 3 get 1, levels 4
            // and 5 get 0 again. HeliPos and CagePos are then 1 or 2.
            manager.AnimalNo = i / 2 % 2;
            manager.HeliPos = 1 + i / 2 % 2;
            manager.CagePos = 1 + i / 2 % 2;
            manager.Startanimtime = 3f;
            // Level 0 gets 60 seconds and level 15 gets 210.
            game.LevelsTime[i] = 60 + 10 * i;
            game.Levelobjective[i] = i % 2 == 0 ? "Hover over the landing zone and lift the animal" : "Carry the animal to the landing zone and release it";
        }
    }
}
