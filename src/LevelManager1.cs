/*
 * Drives the even-numbered levels, where the helicopter parks on a zone and then attaches the
 * rope. Start places the spawn markers, and the intro timer in Update calls
 * GameController.StartAnimcomp once Startanimtime passes; GameController.StartGame then calls this
 * StartGame. HeliTrigger sets HeliReached, Update fills the parking slider through Helireachedfun,
 * and past 0.95 the helicopter is frozen, the camera changes and the rope controller is enabled.
 * When GameController reports bucketattached, all controls go off and Complete follows 3.5 seconds
 * later.
 */
using UnityEngine;

public class LevelManager1 : MonoBehaviour
{
    public float animtime;
    public float Startanimtime;
    public int AnimalNo, HeliPos, CagePos;
    public bool HeliReached;
	/// <summary>
	/// Set in both Awake and Start; GameController and HeliTrigger reach this manager through it.
	/// </summary>
	public static LevelManager1 inst ;

    // Use this for initialization
    void Start()
    {
		inst = this; 
        HeliReached = false;
        // Helipos[0] takes the pose of entry HeliPos and Cagepos[0] the position of entry CagePos,
        // so index 0 is moved onto the chosen spawn; a value of 0 leaves them in place.
        GameController._instance.Helipos[0].transform.position = GameController._instance.Helipos[HeliPos].transform.position;
        GameController._instance.Helipos[0].transform.rotation = GameController._instance.Helipos[HeliPos].transform.rotation;
        GameController._instance.Cagepos[0].transform.position = GameController._instance.Cagepos[CagePos].transform.position;
        GameController._instance.Cameras[2].SetActive(true);

    }

	void Awake(){
		inst = this; 
		GameController._instance.Cameras[2].SetActive (true);
	}

    // Update is called once per frame
    void Update()
    {

        if (HeliReached)
        {
            Helireachedfun();
        }

        // Once the bucket is attached, Complete is scheduled 3.5 seconds later, unless it is
        // already pending.
        if (GameController._instance.bucketattached)
        {
            for (int i = 0; i <= GameController._instance.Controls.Length - 1; i++)
            {

                GameController._instance.Controls[i].SetActive(false);
            }
            if (!IsInvoking("waitcomplete"))
            {
                Invoke("waitcomplete", 3.5f);
            }
        }
    
        // Intro phase: animtime counts up while timeon is false; with Startanimtime 5,
        // StartAnimcomp begins after about five seconds and is called each frame until StartGame
        // sets timeon.
        if (animtime < Startanimtime && !GameController._instance.timeon)
        {
            if (!GameController._instance.Cameras[2].activeInHierarchy)
            {

                GameController._instance.Cameras[2].SetActive(true);
            }
            animtime += Time.deltaTime;
        }
        else if (animtime >= Startanimtime && !GameController._instance.timeon)
        {
            GameController._instance.StartAnimcomp();
        }

    }
    public void StartGame()
    {

        GameController._instance.Controls[0].SetActive(true);
        GameController._instance.Cameras[2].SetActive(false);

        GameController._instance.Cameras[0].SetActive(true);
        GameController._instance.Arrow.SetActive(true);


        GameController._instance.Animals[AnimalNo].SetActive(true);

    }
    void Helireachedfun()
    {
        GameController._instance.parkingslider.gameObject.SetActive(true);

        if (HeliReached)
        {
            // While the zone is held, fill grows at 0.4 per second from Update, so 0.95 takes about
            // 2.4 seconds; the one pending 0.2 s Invoke runs only when a frame takes longer.
            GameController._instance.parkingslider.fillAmount += Time.deltaTime * 0.4f;
            CancelInvoke("Helireachedfun");
            Invoke("Helireachedfun", 0.2f);
        }
        // Past 0.95 the parking is done; HeliReached is cleared first so Update stops calling back
        // here.
        if (GameController._instance.parkingslider.fillAmount > 0.95f)
        {
            HeliReached = false;
            CancelInvoke("Helireachedfun");
            GameController._instance.Arrow.SetActive(false);
            GameController._instance.parkingslider.gameObject.SetActive(false);
            // A kinematic Rigidbody is no longer moved by physics, so the helicopter holds its
            // position while the rope is in use.
            GameController._instance.Helicopter[GameController._instance.HeliSelected].GetComponent<Rigidbody>().isKinematic = true;
            GameController._instance.Controls[1].SetActive(true);
            GameController._instance.Controls[0].SetActive(false);
            GameController._instance.Panels[6].SetActive(false);


            GameController._instance.Helicopter[GameController._instance.HeliSelected].transform.GetChild(0).gameObject.SetActive(false);
            GameController._instance.Cameras[0].SetActive(false);
            GameController._instance.Cameras[1].SetActive(true);
            GameController._instance.Animals[AnimalNo].GetComponent<AudioSource>().enabled = true;
            // Hides the first child of the current level's object once parking completes.
            GameController._instance.Levels[GameController._instance.Levelno].transform.GetChild(0).gameObject.SetActive(false);

            GameController._instance.Helicopter[GameController._instance.HeliSelected].GetComponent<Rigidbody>().isKinematic = true;
            GameController._instance.attach();

        }
    }
    /// <summary>
    /// Target of the 3.5 second Invoke scheduled in Update after the bucket is attached.
    /// </summary>
    void waitcomplete()
    {
        GameController._instance.Complete();
    }
}
