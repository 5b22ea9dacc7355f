/*
 * Runs one play session of a helicopter level and holds state that other scripts reach through the
 * static _instance. Start reads the chosen helicopter and level from PlayerPrefs, activates them,
 * and loads that level's time and objective. Update keeps the camera rig on the helicopter, counts
 * the timer down, and writes the public Altitude, AirSpeed and other int fields into the dashboard
 * texts. Button handlers switch panels and Time.timeScale. Complete or Fail end the level by
 * stopping time and showing an interstitial. Restart, MainMenu and Next destroy the level objects
 * before loading a scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{

    public GameObject[] Panels;
    public GameObject[] Controls;
    public GameObject[] Levels;
    public GameObject[] Helicopter;
    public GameObject[] Helipos;
    public GameObject[] Cagepos;
    public GameObject Cams;
    public GameObject[] Cameras;
    public GameObject Arrow;
    public GameObject[] Animals;
    public int[] LevelsTime;
    public int HeliSelected;
    public bool Failbool;
	public GameObject[] ropes;
    /// <summary>
    /// Assigned in Start; LevelManager1, LevelManager2, HeliTrigger and CageCollission all reach
    /// this controller through it.
    /// </summary>
    public static GameController _instance;
    //Hud
    public Image parkingslider;
    public GameObject Skipbutton;
    public Text HeliDashboardAltitude;
    public Text HeliDashboardAirSpeed;
    public Text HeliDashboardGyroscopeDegree;
    public Text HeliDashboardPitchDegree;
    public Text HeliDashboardYawTorque;
    public Text HeliDashboardRollTorque;
    public int Altitude, AirSpeed, GyroscopeDegree,PitchDegree, YawTorque, RollTorque;
    public string[] Levelobjective;
    public int Levelno;
    public float Gametime;
    public Text Objectivetext;
    public Text Timetext;
    //Result
    public Text Scoretext;
    public Text TimeTakentext;
    public Text TotalScoretext;

    //rest
    public AudioClip Cagesound;
    public AudioSource SourceAudio;
    public bool timeon;
    public bool bucketattached;

    // Use this for initialization
    void Start()
    {
        // Pause, Complete and Fail leave timeScale at 0, so each new session puts it back to 1.
        Time.timeScale = 1f;
        _instance = this;
        Failbool = false;
        HeliSelected = PlayerPrefs.GetInt("Vehicle", 0);
        // Levelno, read with a default of 0, indexes Levels, LevelsTime and Levelobjective, while
        // HeliSelected indexes Helicopter and ropes, so those arrays must cover every stored
        // value.
        Levelno=PlayerPrefs.GetInt("Selectedlevel");
        Levels[Levelno].SetActive(true);
        Helicopter[HeliSelected].SetActive(true);
        Gametime = LevelsTime[Levelno];
        parkingslider.fillAmount=0;
        Objectivetext.text=Levelobjective[Levelno];
		// The rope is hooked to the selected helicopter's ropes entry one second later through
		// Invoke rather than here.
		Invoke("setrope",1f);
    }
	void setrope(){
		RopeControllerRealisticNoSpring._instance.whatTheRopeIsConnectedTo 	= ropes [HeliSelected].transform;
	}
    // Update is called once per frame
    void Update()
    {
        Cams.transform.position = Helicopter[HeliSelected].transform.position;
        Cams.transform.rotation = Helicopter[HeliSelected].transform.rotation;
        if (timeon)
        {
            Gametime = Gametime - Time.deltaTime;
            // The display truncates toward zero: 12.7 seconds left shows as 12.
            Timetext.text = "" + (int)Gametime;
        }
        // Once time runs out, Fail is called once: the fail panel is up after it.
        if (Gametime <= 0 && !Panels[3].activeSelf)
        {
            Fail();
        }
        if (Failbool)
        {
            // Failbool is set by CageCollission when the cage hits something; Fail then follows
            // one second later.
            Invoke("Fail", 1f);
        }
        //hud
        HeliDashboardAltitude.text = Altitude+"";
        HeliDashboardAirSpeed.text = "Air Speed\n" + AirSpeed;
        HeliDashboardGyroscopeDegree.text = "GyroscopeDegree\n" + GyroscopeDegree;
        HeliDashboardPitchDegree.text = "Pitch Degree\n" + PitchDegree;
        HeliDashboardYawTorque.text = "Yaw Torque\n" + YawTorque;
        HeliDashboardRollTorque.text = "Roll Torque\n" + RollTorque;
    }
    /// <summary>
    /// Toggles the bucket: every press plays Cagesound; attaching enables the
    /// RopeControllerRealisticNoSpring on this object and calls attachup, while detaching only
    /// disables it.
    /// </summary>
    public void attachdetatchbucket()
    {
        SourceAudio.PlayOneShot(Cagesound);
        if (!bucketattached)
        {
            gameObject.GetComponent<RopeControllerRealisticNoSpring>().enabled = true;
            bucketattached = true;
            RopeControllerRealisticNoSpring._instance.attachup();
        }
        else
            if (bucketattached)
            {
                gameObject.GetComponent<RopeControllerRealisticNoSpring>().enabled = false;
                bucketattached = false;
            }
    }
    /// <summary>
    /// Enables the rope controller without setting bucketattached or calling attachup; the level
    /// managers call it when parking completes.
    /// </summary>
    public void attach()
    {
        if (!bucketattached)
        {
            gameObject.GetComponent<RopeControllerRealisticNoSpring>().enabled = true;
        }
    }

    /// <summary>
    /// Swaps Cameras[2] for Cameras[0] and shows Panels[4]; the level managers call it every frame
    /// once the intro time is over until timeon turns true, and Skip calls it at once.
    /// </summary>
    public void StartAnimcomp()
    {
        Panels[4].SetActive(true);
        Skipbutton.SetActive(false);
        Cameras[2].SetActive(false);
        Cameras[0].SetActive(true);
    }
    public void StartGame()
    {
        // Even Levelno values start LevelManager1 and odd ones LevelManager2, matching
        // HeliTrigger; for example, level 7 goes to LevelManager2. A Levelno above 15 starts
        // neither, though the rest of this method still runs.
        if (Levelno == 0)
        {
            LevelManager1.inst.StartGame();
        }
        else if (Levelno == 1)
        {

            LevelManager2.inst.StartGame();
        }
        else if (Levelno == 2)
        {

            LevelManager1.inst.StartGame();
        }
        else if (Levelno == 3)
        {

            LevelManager2.inst.StartGame();
        }
        else if (Levelno == 4)
        {

            LevelManager1.inst.StartGame();
        }
        else if (Levelno == 5)
        {

            LevelManager2.inst.StartGame();
        }
        else if (Levelno == 6)
        {

            LevelManager1.inst.StartGame();
        }
        else if (Levelno == 7)
        {

            LevelManager2.inst.StartGame();
        }
        else if (Levelno == 8)
        {

            LevelManager1.inst.StartGame();
        }
        else if (Levelno == 9)
        {

            LevelManager2.inst.StartGame();
        }
        else if (Levelno == 10)
        {

            LevelManager1.inst.StartGame();
        }
        else if (Levelno == 11)
        {

            LevelManager2.inst.StartGame();
        }
        else if (Levelno == 12)
        {

            LevelManager1.inst.StartGame();
        }
        else if (Levelno == 13)
        {

            LevelManager2.inst.StartGame();
        }
        else if (Levelno == 14)
        {

            LevelManager1.inst.StartGame();
        }
        else if (Levelno == 15)
        {

            LevelManager2.inst.StartGame();
        }
        Panels[4].SetActive(false);
        Panels[0].SetActive(true);
        Panels[6].SetActive(true);
        Helicopter[HeliSelected].transform.GetChild(0).gameObject.SetActive(true);
        // Setting timeon starts the countdown in Update and ends the intro branch in the level
        // managers.
        timeon = true;
        MoPubManager.Load_Interstitial(MoPubManager.interstitial_GO);
    }
    public void Skip()
    {
        StartAnimcomp();
    }
    public void Pause()
    {
        Time.timeScale = 0f;
        Controls[0].SetActive(false);
        Panels[0].SetActive(false);
        Panels[1].SetActive(true);
        Panels[6].SetActive(false);
    }
    public void Resume()
    {
        Time.timeScale = 1f;
        Controls[0].SetActive(true);
        Panels[1].SetActive(false);
        Panels[0].SetActive(true);
        Panels[6].SetActive(true);
    }
    public void Restart()
    {
        // Level objects are destroyed before scene 1 is loaded by build index; timeScale is reset
        // because Pause or Fail may have left it at 0.
        for (int i = 0; i <= Levels.Length - 1; i++)
        {
            Destroy(Levels[i]);
        }
        Time.timeScale = 1f;
        Application.LoadLevel(1);
    }
    public void MainMenu()
    {
        Time.timeScale = 1f;
        for (int i = 0; i <= Levels.Length - 1; i++)
        {
            Destroy(Levels[i]);
        }
        MoPubManager.Load_Interstitial(MoPubManager.interstitial_MM);
        Application.LoadLevel(0);

    }
    public void Next()
    {
        for (int i = 0; i <= Levels.Length - 1; i++)
        {
            Destroy(Levels[i]);
        }
        Time.timeScale = 1f;
        // Selectedlevel advances only while below the last Levels index: with 16 levels, finishing
        // level 15 reloads level 15.
        if (PlayerPrefs.GetInt("Selectedlevel", 0) < Levels.Length - 1)
        {
            PlayerPrefs.SetInt("Selectedlevel", PlayerPrefs.GetInt("Selectedlevel", 0) + 1);
        }
        Application.LoadLevel(1);
    }
    public void Complete()
    {
        Time.timeScale = 0f;
        Controls[0].SetActive(false);
        Panels[6].SetActive(false);
        //Score calculation
        int scoreforlevel;
        // Each level pays a fixed amount by its number, with no time bonus: Levelno 3 gives (3 +
        // 1) * 250 = 1000, added to the saved total.
        scoreforlevel = (Levelno + 1) * 250;
        PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") + scoreforlevel);
        Scoretext.text = "" + scoreforlevel;
        // Time taken is the level's limit minus the truncated remaining time: a 120 s limit with
        // 47.6 s left shows 73.
        TimeTakentext.text = (LevelsTime[Levelno] - (int)Gametime).ToString();
        TotalScoretext.text = "" + PlayerPrefs.GetInt("Score", 0);

        Panels[0].SetActive(false);
        Panels[2].SetActive(true);
        // The unlock count only rises when the level just finished is the highest unlocked one, so
        // replaying an earlier level changes nothing.
        if (PlayerPrefs.GetInt("Selectedlevel", 0) == PlayerPrefs.GetInt("Levelunlocked"))
        {
            PlayerPrefs.SetInt("Levelunlocked", PlayerPrefs.GetInt("Levelunlocked") + 1);
        }
        MoPubManager.Show_Interstitial(MoPubManager.interstitial_GO);

    }
    public void Fail()
    {
        Panels[6].SetActive(false);
        Controls[0].SetActive(false);
        Time.timeScale = 0f;
        Panels[0].SetActive(false);
        // Showing Panels[3] is what stops Update from calling Fail again once time has run out.
        Panels[3].SetActive(true);
        MoPubManager.Show_Interstitial(MoPubManager.interstitial_GO);
    }
}
