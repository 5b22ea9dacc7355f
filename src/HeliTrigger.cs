/*
 * A trigger zone that tells the current level manager when the object tagged Player enters or
 * leaves it. Entry sets HeliReached, which makes that manager's Update fill the parking slider.
 * Exit hides the slider, zeroes its fill, clears HeliReached and cancels any pending
 * Helireachedfun, so leaving the zone loses all parking progress.
 */
using UnityEngine;

public class HeliTrigger : MonoBehaviour {

    void OnTriggerEnter(Collider col)
    {

        if (col.gameObject.transform.tag == "Player")
        {
            // Even levels 0 to 14 belong to LevelManager1 and odd levels 1 to 15 to LevelManager2,
            // as in GameController.StartGame; any other Levelno is ignored.
            if (GameController._instance.Levelno == 0 || GameController._instance.Levelno == 2 || GameController._instance.Levelno == 4 || GameController._instance.Levelno == 6 || GameController._instance.Levelno == 8 || GameController._instance.Levelno == 10 || GameController._instance.Levelno == 12 || GameController._instance.Levelno == 14)
            {
                LevelManager1.inst.HeliReached = true;
                print("enter");
               
            }
            else if (GameController._instance.Levelno == 1 || GameController._instance.Levelno == 3 || GameController._instance.Levelno == 5 || GameController._instance.Levelno == 7 || GameController._instance.Levelno == 9 || GameController._instance.Levelno == 11 || GameController._instance.Levelno == 13 || GameController._instance.Levelno == 15)
            {
                LevelManager2.inst.HeliReached = true;
            }
         



        }

    }
    void OnTriggerExit(Collider col)
    {


        if (col.gameObject.transform.tag == "Player")
        {
            GameController._instance.parkingslider.gameObject.SetActive(false);
            GameController._instance.parkingslider.fillAmount = 0;
            if (GameController._instance.Levelno == 0 || GameController._instance.Levelno == 2 || GameController._instance.Levelno == 4 || GameController._instance.Levelno == 6 || GameController._instance.Levelno == 8 || GameController._instance.Levelno == 10 || GameController._instance.Levelno == 12 || GameController._instance.Levelno == 14)
            {
                LevelManager1.inst.HeliReached = false;
                // Cancelling the queued Helireachedfun keeps it from running once more and showing
                // the slider again after the helicopter has left.
                LevelManager1.inst.CancelInvoke("Helireachedfun");
				print("enter");
            }

			else if (GameController._instance.Levelno == 1 || GameController._instance.Levelno == 3 || GameController._instance.Levelno == 5 || GameController._instance.Levelno == 7 || GameController._instance.Levelno == 9 || GameController._instance.Levelno == 11 || GameController._instance.Levelno == 13 || GameController._instance.Levelno == 15)
            {  
				LevelManager2.inst.HeliReached = false;
				LevelManager2.inst.CancelInvoke("Helireachedfun");
            }



        }
    }
}
