using System;
using UnityEngine;

public class CageCollission : MonoBehaviour
{
    /// <summary>
    /// Any collision with the cage fails the level and plays a crash sound at the cage's position.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        print("Coll");
        // GameController.Update sees this flag and schedules Fail one second later.
        GameController._instance.Failbool = true;
		ChopperController._instance.EngineCrash = new GameObject("EngineCrash");
        ChopperController._instance.EngineCrash.transform.position = transform.position;
        ChopperController._instance.EngineCrash.transform.parent = transform;
        ChopperController._instance.EngineCrash.AddComponent<AudioSource>();
        ChopperController._instance.EngineCrash.GetComponent<AudioSource>().minDistance = 10;
        ChopperController._instance.EngineCrash.GetComponent<AudioSource>().clip = ChopperController._instance.EngineCrashSound;
        ChopperController._instance.EngineCrash.GetComponent<AudioSource>().Play();
        // The pitch, set right after Play, is a random 0.8 to 1.2 and stretches or shortens the clip.
        ChopperController._instance.EngineCrash.GetComponent<AudioSource>().pitch = UnityEngine.Random.Range(0.8f, 1.2f);
        // Destroying after the clip length at that pitch removes the temporary sound object once it
        // has finished.
        Destroy(ChopperController._instance.EngineCrash, ChopperController._instance.EngineCrashSound.length / ChopperController._instance.EngineCrash.GetComponent<AudioSource>().pitch);
    }
}
