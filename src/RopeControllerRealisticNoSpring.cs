using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The rope: ropeSections sections of ropeSectionLength hang from whatTheRopeIsConnectedTo, and once
/// the load is hooked whatIsHangingFromTheRope is kept at the rope's end. Disabled until a level
/// attaches it.
/// </summary>
public class RopeControllerRealisticNoSpring : MonoBehaviour
{
    public static RopeControllerRealisticNoSpring _instance;
    public Transform whatTheRopeIsConnectedTo;
    public Transform whatIsHangingFromTheRope;
    public float ropeSectionLength = 1f;
    public int ropeSections = 10;
    public List<Vector3> allRopeSections = new List<Vector3>();
    bool hooked;

    void Awake()
    {
        _instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        if (whatTheRopeIsConnectedTo == null)
        {
            return;
        }
        allRopeSections.Clear();
        for (int i = 0; i <= ropeSections; i++)
        {
            allRopeSections.Add(whatTheRopeIsConnectedTo.position - Vector3.up * (ropeSectionLength * i));
        }
        if (hooked)
        {
            whatIsHangingFromTheRope.position = allRopeSections[ropeSections];
        }
    }

    /// <summary>
    /// Hooks the load and winds the rope in, a section at a time, lifting the load.
    /// </summary>
    public void attachup()
    {
        hooked = true;
        Invoke("windup", 0.3f);
    }

    void windup()
    {
        if (ropeSections > 1)
        {
            ropeSections--;
            Invoke("windup", 0.3f);
        }
    }

    /// <summary>
    /// Hooks the load without winding, so that it hangs from the helicopter through the flight.
    /// </summary>
    public void attachonly()
    {
        hooked = true;
        enabled = true;
        GameController._instance.bucketattached = true;
    }
}
