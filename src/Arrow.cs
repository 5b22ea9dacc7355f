/*
 * Turns this object each frame to face the object named "Completetriger", easing toward that
 * heading instead of snapping to it.
 */
using UnityEngine;
public class Arrow : MonoBehaviour
{
    public Gizmopathscript Pathtofollow;
    GameObject Target;
   
    Vector3 last_position;
    
    Vector3 current_position;
   
    public float roatationspeed = 5.0f;
    void Start()
    {
        last_position = transform.position;
        Target = GameObject.Find("Completetriger");
       
    }
    void Update()
    {
        if (Target == null)
        {
            Target = GameObject.Find("Completetriger");
        }
        else
            {
                Quaternion _lookRotation = Quaternion.LookRotation(Target.transform.position - transform.position);
                // The Slerp factor is deltaTime times roatationspeed: at 60 fps and 5 that is
                // about 0.083, closing roughly 8% of the remaining angle per frame.
                transform.rotation = Quaternion.Slerp(transform.rotation, _lookRotation, Time.deltaTime * roatationspeed);
            }
        }
}
