using UnityEngine;

/// <summary>
/// Flies the helicopter from the inputs that HeliControls and HeliControls1 store in PlayerPrefs
/// and writes its flight values to GameController's dashboard; a kinematic body does not fly.
/// </summary>
public class ChopperController : MonoBehaviour
{
    public static ChopperController _instance;
    public GameObject EngineCrash;
    public AudioClip EngineCrashSound;

    void Awake()
    {
        _instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        Rigidbody body = GetComponent<Rigidbody>();
        if (body.isKinematic)
        {
            return;
        }
        float vertical = PlayerPrefs.GetFloat("Vertical");
        float horizontal = PlayerPrefs.GetFloat("Horizontal");
        float mouseX = PlayerPrefs.GetFloat("MouseX");
        float mouseY = PlayerPrefs.GetFloat("MouseY");
        // Horizontal turns about the up axis; a positive MouseX moves to the left.
        transform.Rotate(0, horizontal * 300f * Time.deltaTime, 0);
        Vector3 velocity = Vector3.up * (vertical * 20f) + transform.forward * (mouseY * 200f) - transform.right * (mouseX * 200f);
        // The rotor's lift cancels the gravity that the physics step adds.
        body.velocity = velocity - Physics.gravity * Time.deltaTime;

        GameController._instance.Altitude = (int)transform.position.y;
        GameController._instance.AirSpeed = (int)velocity.magnitude;
        GameController._instance.GyroscopeDegree = (int)transform.eulerAngles.y;
        GameController._instance.PitchDegree = (int)(mouseY * 300f);
        GameController._instance.YawTorque = (int)(horizontal * 300f);
        GameController._instance.RollTorque = (int)(mouseX * 300f);
    }
}
