/*
 * Drives the game scene through xUnit facts: each test sets the saved level and vehicle in
 * PlayerPrefs, loads the scene, then sends named button commands through Program.Do and advances
 * time with Program.Run or a single Engine.Frame. Every check reads the live GameController from
 * Program.game, so the helpers re-read it on each access rather than caching it. Open must come
 * first in each test, since it clears the saved preferences and rebuilds the scene that all later
 * commands act on.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each job of the game, through the scene that example/ loads and the engine stand-in's frames.
/// </summary>
public class GameTests
{
    /// <summary>
    /// A property rather than a field, so that after Restart replaces the controller the tests see
    /// the new instance.
    /// </summary>
    static GameController Game { get { return Program.game; } }
    static GameObject Heli { get { return Game.Helicopter[Game.HeliSelected]; } }
    static Transform Load { get { return RopeControllerRealisticNoSpring._instance.whatIsHangingFromTheRope; } }

    static void Open(int level, int vehicle = 0)
    {
        // Clears scores and unlocks left by an earlier test before the level and vehicle are
        // saved.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("Selectedlevel", level);
        PlayerPrefs.SetInt("Vehicle", vehicle);
        Application.LoadLevel(1);
        Program.LoadScene();
    }

    // Started, with the flight buttons shown.
    static void Play(int level)
    {
        // The 2.1-second wait passes the two seconds for which the flight buttons stay hidden, so
        // commands after Play take effect.
        Open(level);
        Program.Do("StartGame");
        Program.Run(2.1f);
    }

    static void Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Do(line);
            // Each command is followed by Program.LoadScene, and the test fails if it returns
            // false.
            Assert.True(Program.LoadScene());
        }
    }

    [Fact]
    public void LevelStartUsesTheSavedLevelAndHelicopter()
    {
        Open(3, 1);
        // Levels holds 16 entries, and only index 3 may be active.
        Assert.Equal(new[] { 3 }, Enumerable.Range(0, 16).Where(i => Game.Levels[i].activeSelf));
        Assert.True(Heli.activeSelf && !Game.Helicopter[0].activeSelf && Heli.name == "Helicopter1");
        Assert.Equal(90f, Game.Gametime);
        Assert.Equal(Game.Levelobjective[3], Game.Objectivetext.text);
        Assert.Null(RopeControllerRealisticNoSpring._instance.whatTheRopeIsConnectedTo);
        // The rope is not attached at load and is attached after 1.1 seconds.
        Program.Run(1.1f);
        Assert.Same(Game.ropes[1].transform, RopeControllerRealisticNoSpring._instance.whatTheRopeIsConnectedTo);
    }

    [Fact]
    public void IntroShowsTheStartPanelAfterItsTimeOrOnSkip()
    {
        Open(0);
        // The intro ends between 2.8 and 3.1 seconds.
        Program.Run(2.8f);
        Assert.False(Game.Panels[4].activeSelf);
        Program.Run(0.3f);
        Assert.True(Game.Panels[4].activeSelf && !Game.Skipbutton.activeSelf && Game.Cameras[0].activeSelf);
        Open(0);
        Do("Skip");
        Assert.True(Game.Panels[4].activeSelf);
    }

    [Fact]
    public void StartGameStartsEvenAndOddLevelsAndTheCountdown()
    {
        Play(0);
        Assert.True(Game.Controls[0].activeSelf && Game.Arrow.activeSelf && Game.Animals[0].activeSelf && !Game.Panels[4].activeSelf);
        // Level 0 counts down from 60, so 2.1 seconds later about 57.9 remains and the text shows
        // the truncated "57".
        Assert.InRange(Game.Gametime, 57.8f, 58f);
        Assert.Equal("57", Game.Timetext.text);
        Open(1);
        // On an odd level the helicopter stays kinematic until StartGame.
        Assert.True(Heli.GetComponent<Rigidbody>().isKinematic);
        Do("StartGame");
        Assert.False(Heli.GetComponent<Rigidbody>().isKinematic);
        Assert.True(Game.Controls[0].activeSelf && Game.timeon);
    }

    [Fact]
    public void FlightButtonsMoveTheHelicopterAndTheDashboard()
    {
        Open(0);
        Do("StartGame");
        Program.Run(1f);
        Do("VerticalUp");
        Program.Run(0.5f);
        // The flight buttons are hidden for two seconds, so that click did nothing.
        Assert.Equal(10f, Heli.transform.position.y, 2);
        Program.Run(0.7f);
        Do("VerticalUp", "MouseYUp", "MouseXLeft");
        Program.Run(1f);
        Vector3 moved = Heli.transform.position;
        Assert.True(moved.y > 16f && moved.z > 9f && moved.x < -9f, moved.ToString());
        Assert.Equal(((int)moved.y).ToString(), Game.HeliDashboardAltitude.text);
        Assert.Equal("Pitch Degree\n15", Game.HeliDashboardPitchDegree.text);
        Assert.NotEqual("Air Speed\n0", Game.HeliDashboardAirSpeed.text);
        // The null commands stop each axis, so altitude must hold for the next second while
        // turning right.
        Do("Verticalnull", "MouseYnull", "MouseXnull", "HorizontalRight");
        Program.Run(1f);
        Assert.Equal(moved.y, Heli.transform.position.y, 2);
        Assert.InRange(Game.GyroscopeDegree, 55, 62);
        // A kinematic body must keep both position and facing across a second of frames.
        Heli.GetComponent<Rigidbody>().isKinematic = true;
        string pose = Heli.transform.position + " " + Heli.transform.forward;
        Program.Run(1f);
        Assert.Equal(pose, Heli.transform.position + " " + Heli.transform.forward);
    }

    [Fact]
    public void HoveringInTheZoneFillsTheGaugeThenFreezes()
    {
        Play(0);
        Do("enter");
        Program.Run(1f);
        // The range allows about 0.4 fill per second, so the later three-second waits fill the
        // gauge.
        Assert.InRange(Game.parkingslider.fillAmount, 0.35f, 0.45f);
        Do("exit");
        Assert.Equal(0f, Game.parkingslider.fillAmount);
        Program.Run(3f);
        Assert.True(Game.parkingslider.fillAmount == 0f && !Game.parkingslider.gameObject.activeSelf);
        // A trigger entered by the cage's collider must not restart the gauge.
        Game.Levels[0].transform.GetChild(0).gameObject.SendMessage("OnTriggerEnter", Game.Cagepos[0].transform.GetComponentInChildren<Collider>());
        Program.Run(1f);
        Assert.Equal(0f, Game.parkingslider.fillAmount);
        Do("enter");
        Program.Run(3f);
        // A full gauge lands the helicopter: it turns kinematic and the second control set
        // replaces the flight controls.
        Assert.True(Heli.GetComponent<Rigidbody>().isKinematic && Game.Controls[1].activeSelf && !Game.Controls[0].activeSelf);
    }

    [Fact]
    public void EvenLevelLiftsTheLoadAndCompletes()
    {
        Play(0);
        PlayerPrefs.SetInt("Score", 100);
        Do("enter");
        Program.Run(3f);
        Do("attachdetatchbucket");
        Program.Run(0.1f);
        float hooked = Load.position.y;
        // Once hooked, the load hangs 10 units below the first rope.
        Assert.Equal(Game.ropes[0].transform.position.y - 10f, hooked, 2);
        Program.Run(2f);
        Assert.True(Load.position.y > hooked + 5f);
        // A slow frame: Complete still runs once.
        Engine.Frame(1.5f);
        Assert.True(Game.Panels[2].activeSelf && Time.timeScale == 0f);
        // Level 0 scores 250, added to the preset 100 to give a total of 350.
        Assert.Equal("250", Game.Scoretext.text);
        Assert.Equal("350", Game.TotalScoretext.text);
        Assert.Equal(350, PlayerPrefs.GetInt("Score"));
        // Time taken is the 60-second start minus the time left.
        Assert.Equal((60 - (int)Game.Gametime).ToString(), Game.TimeTakentext.text);
        Assert.Equal(1, PlayerPrefs.GetInt("Levelunlocked"));
    }

    [Fact]
    public void ReplayingAnEarlierLevelUnlocksNothing()
    {
        Play(0);
        PlayerPrefs.SetInt("Levelunlocked", 3);
        // Calling Complete directly on level 0 must leave a higher unlock at 3.
        Game.Complete();
        Assert.Equal(3, PlayerPrefs.GetInt("Levelunlocked"));
    }

    [Fact]
    public void OddLevelCarriesTheLoadUntilItIsReleased()
    {
        Open(1);
        Program.Run(1.1f);
        Do("StartGame");
        Program.Run(2.1f);
        Do("MouseYUp");
        Program.Run(3f);
        Do("MouseYnull");
        Program.Run(0.1f);
        // Once the carried load settles, it hangs 5 units below the rope. The positions are
        // compared through ToString, so the formatted values must match.
        Vector3 end = Game.ropes[0].transform.position - Vector3.up * 5f;
        Assert.Equal(end.ToString(), Load.position.ToString());
        Assert.True(end.z > 25f && !Game.Panels[2].activeSelf);
        Do("enter");
        Program.Run(1f);
        Assert.InRange(Game.parkingslider.fillAmount, 0.35f, 0.45f);
        Do("exit");
        Program.Run(0.3f);
        Assert.False(Game.parkingslider.gameObject.activeSelf);
        Do("enter");
        Program.Run(3f);
        Do("attachdetatchbucket");
        Program.Run(1f);
        // Released, the load falls at least 3 units and carries a Rigidbody.
        Assert.True(Load.position.y < end.y - 3f && Load.GetComponent<Rigidbody>() != null);
        // One 2.6-second frame is enough for the released load to complete the level.
        Engine.Frame(2.6f);
        Assert.True(Game.Panels[2].activeSelf);
        Assert.Equal("500", Game.Scoretext.text);
        Assert.Equal("500", Game.TotalScoretext.text);
    }

    [Fact]
    public void PauseHoldsTheCountdownAndResumeRestartsIt()
    {
        Play(0);
        Do("Pause");
        float left = Game.Gametime;
        // While paused, two seconds of frames leave the countdown unchanged.
        Program.Run(2f);
        Assert.Equal(left, Game.Gametime);
        Assert.True(Game.Panels[1].activeSelf && !Game.Controls[0].activeSelf);
        Do("Resume");
        Program.Run(1f);
        Assert.InRange(Game.Gametime, left - 1.05f, left - 0.95f);
        Assert.True(Game.Controls[0].activeSelf && !Game.Panels[1].activeSelf);
    }

    [Fact]
    public void CrashOrTimeOutFails()
    {
        Play(0);
        Do("crash");
        GameObject crash = ChopperController._instance.EngineCrash;
        AudioSource sound = crash.GetComponent<AudioSource>();
        Assert.True(sound.isPlaying && sound.clip == ChopperController._instance.EngineCrashSound);
        // The crash effect is placed at the cage position of level 0.
        Assert.Equal(Game.Cagepos[0].transform.position.ToString(), crash.transform.position.ToString());
        Program.Run(0.9f);
        Assert.False(Game.Panels[3].activeSelf);
        Program.Run(0.2f);
        Assert.True(Game.Panels[3].activeSelf && !Game.Panels[0].activeSelf);
        Play(0);
        // With 0.05 seconds left, a 0.1-second run ends the countdown and fails the level.
        Game.Gametime = 0.05f;
        Program.Run(0.1f);
        Assert.True(Game.Panels[3].activeSelf);
        // Fail runs once: an ad that is ready again is not shown again.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        MoPubManager.Load_Interstitial(MoPubManager.interstitial_GO);
        Program.Run(0.1f);
        Console.SetOut(console);
        Assert.DoesNotContain("ad: shown", output.ToString());
    }

    [Fact]
    public void NextAdvancesTheLevelAndRestartReplaysIt()
    {
        Open(0);
        Do("Next");
        Program.Run(0.1f);
        Assert.Equal(1, Game.Levelno);
        Assert.True(Game.Levels[1].activeSelf);
        // Level 15 is the last index, so Next keeps the saved level at 15.
        Open(15);
        Do("Next");
        Assert.Equal(15, PlayerPrefs.GetInt("Selectedlevel"));
        Open(4);
        GameController before = Game;
        Do("Restart");
        // Restart must produce a new controller that keeps the same level number.
        Assert.NotSame(before, Game);
        Assert.Equal(4, Game.Levelno);
    }

    [Fact]
    public void ArrowTurnsTowardTheLandingZone()
    {
        Play(0);
        Program.Run(3f);
        Vector3 way = Game.Levels[0].transform.GetChild(0).position - Game.Arrow.transform.position;
        Vector3 forward = Game.Arrow.transform.forward;
        // The arrow's forward x and z must match the normalised direction to the first child of
        // level 0, to two decimals.
        Assert.Equal(way.x / way.magnitude, forward.x, 2);
        Assert.Equal(way.z / way.magnitude, forward.z, 2);
    }

    [Fact]
    public void PathGizmosJoinNeighbouringChildren()
    {
        Open(0);
        Do("gizmos");
        // Each line joins one child to the next, stepping 10 in x and 20 in z at height 5, so four
        // children give three lines.
        Assert.Equal(new[] { "line (0.0, 5.0, 0.0) (10.0, 5.0, 20.0)", "line (10.0, 5.0, 20.0) (20.0, 5.0, 40.0)", "line (20.0, 5.0, 40.0) (30.0, 5.0, 60.0)" },
            Gizmos.drawn.Where(d => d.StartsWith("line")));
    }
}
