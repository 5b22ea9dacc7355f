using UnityEngine;

/// <summary>
/// Drives the odd-numbered levels: the animal starts on the rope and the level completes once it is
/// released over the landing zone.
/// </summary>
public class LevelManager2 : MonoBehaviour {
	
	public float animtime;
	public float Startanimtime;
	public int AnimalNo,HeliPos,CagePos;
	public bool HeliReached;
    public static LevelManager2 inst;

	// Use this for initialization
	void Start () 
	{
		inst = this; 
		HeliReached = false;
		GameController._instance.Cameras[2].SetActive(true);
        GameController._instance.Helipos[0].transform.position = GameController._instance.Helipos[HeliPos].transform.position;
        GameController._instance.Helipos[0].transform.rotation = GameController._instance.Helipos[HeliPos].transform.rotation;
        GameController._instance.Cagepos[0].transform.position = GameController._instance.Cagepos[CagePos].transform.position;
		// The helicopter is held still and the animal attached to the rope during the intro.
		GameController._instance.Helicopter[GameController._instance.HeliSelected].GetComponent<Rigidbody>().isKinematic = true;
		RopeControllerRealisticNoSpring._instance.attachonly();
        GameController._instance.Animals[AnimalNo].SetActive(true);
        GameController._instance.Animals[AnimalNo].GetComponent<AudioSource>().enabled = true;
		// Rope sections are set to 0.5 after attaching.
		RopeControllerRealisticNoSpring._instance.ropeSectionLength = 0.5f;

	}
	
	void Awake(){
		inst = this; 
		GameController._instance.Cameras[2].SetActive (true);
	}
	// Update is called once per frame
	void Update () 
	{
		
		if (HeliReached)
		{
			Helireachedfun ();
		}
		
		// Once the timer runs and no bucket is attached, controls go off, the hanging object gets a
		// Rigidbody and Complete is scheduled, each of the last two once.
		if (GameController._instance.timeon && !GameController._instance.bucketattached)
		{			
			for (int i = 0; i <= GameController._instance.Controls.Length - 1; i++)
			{
				
				GameController._instance.Controls[i].SetActive(false);
				if (RopeControllerRealisticNoSpring._instance.whatIsHangingFromTheRope.GetComponent<Rigidbody>() == null)
				{
					RopeControllerRealisticNoSpring._instance.whatIsHangingFromTheRope.gameObject.AddComponent<Rigidbody>();
				}
			}
			if (!IsInvoking ("waitcomplete"))
			{
				Invoke ("waitcomplete", 3.5f);
			}
		}
		
		if (animtime < Startanimtime && !GameController._instance.timeon)
		{
			
			if (!GameController._instance.Cameras [2].activeInHierarchy) {
				
				GameController._instance.Cameras [2].SetActive (true);
			}
			animtime += Time.deltaTime;
		} else if (animtime >= Startanimtime && !GameController._instance.timeon) 
		{	
			GameController._instance.StartAnimcomp ();
		}   
		
	}
	public void StartGame()
	{	
		GameController._instance.Controls[0].SetActive(true);
		GameController._instance.Cameras[2].SetActive(false);		
		GameController._instance.Cameras[0].SetActive(true);
		GameController._instance.Arrow.SetActive(true);
        // Physics is released only when play starts.
        GameController._instance.Helicopter[GameController._instance.HeliSelected].GetComponent<Rigidbody>().isKinematic = false;
	   GameObject heliCube= GameObject.Find("HeliCube");
		if (heliCube != null) {
			heliCube.GetComponent<BoxCollider>().enabled = true;
		}
		
	}
	void Helireachedfun()
	{
		GameController._instance.parkingslider.gameObject.SetActive(true);
		
		if(HeliReached)
		{
			// Fill grows at 0.4 per second each frame until it passes 0.95; the one pending 0.2 s
			// Invoke runs only when a frame takes longer.
			GameController._instance.parkingslider.fillAmount+=Time.deltaTime*0.4f;
			CancelInvoke("Helireachedfun");
			Invoke("Helireachedfun",0.2f);
		}
		if(GameController._instance.parkingslider.fillAmount>0.95f)
		{
			HeliReached=false;
			CancelInvoke("Helireachedfun");
			GameController._instance.Arrow.SetActive(false);
			GameController._instance.parkingslider.gameObject.SetActive(false);
            GameController._instance.Helicopter[GameController._instance.HeliSelected].GetComponent<Rigidbody>().isKinematic = true;
            GameController._instance.Controls[1].SetActive(true);
            GameController._instance.Controls[0].SetActive(false);
            GameController._instance.Helicopter[GameController._instance.HeliSelected].transform.GetChild(0).gameObject.SetActive(false);
			GameController._instance.Panels[6].SetActive(false);
			GameController._instance.Cameras[0].SetActive(false);
			GameController._instance.Cameras[1].SetActive(true);
			GameController._instance.attach();
		}
	}
	void waitcomplete()
	{
		GameController._instance.Complete();
	}
}
