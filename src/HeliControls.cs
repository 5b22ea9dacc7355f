/*
 * Input buttons for the helicopter that write fixed values into the PlayerPrefs keys Vertical,
 * Horizontal, MouseX and MouseY, which act as shared input values for any code reading them; each
 * null method sets its key back to 0. The control panel is hidden at start and shown after two
 * seconds through Invoke. CastRay turns the mouse position into a 2D raycast and maps the hit
 * collider's name to one of the MouseX or MouseY setters.
 */
using UnityEngine;

public class HeliControls : MonoBehaviour
{
    public GameObject HelicopterControls;

    // Use this for initialization
    void Start()
    {
        HelicopterControls.SetActive(false);
        Invoke("Waittime", 2f);

    }
    void Update()
    {

    }
    void Waittime()
    {
        HelicopterControls.SetActive(true);
    }
    void CastRay()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, Mathf.Infinity);
        Debug.DrawRay(ray.origin, ray.direction * 50, Color.red);
        if (hit.collider != null)
        {
            Debug.Log(hit.collider.gameObject.name);
            // Forward maps to MouseY +0.05, Backward to -0.05, Right to MouseX -0.05 and Left to
            // +0.05; a hit with any other name changes nothing.
            if (hit.collider.gameObject.name == "Forward")
            {
                MouseYUp();
            }
            else if (hit.collider.gameObject.name == "Backward")
            {
                MouseYDown();
            }
            else if (hit.collider.gameObject.name == "Right")
            {
                MouseXRight();
            }
            else if (hit.collider.gameObject.name == "Left")
            {
                MouseXLeft();
            }
        }
    }
    void Die()
    {
        Destroy(this.gameObject);
    }
    public void VerticalUp()
    {
        // Up and down are not symmetric: up writes 0.35, down only -0.01.
        PlayerPrefs.SetFloat("Vertical", 0.35f);
    }
    public void VerticalDown()
    {
        PlayerPrefs.SetFloat("Vertical", -0.01f);
    }
    public void Verticalnull()
    {
        PlayerPrefs.SetFloat("Vertical", 0);
    }
    public void HorizontalRight()
    {
        PlayerPrefs.SetFloat("Horizontal", 0.2f);
    }
    public void HorizontalLeft()
    {
        PlayerPrefs.SetFloat("Horizontal", -0.2f);
    }
    public void Horizontalnull()
    {
        PlayerPrefs.SetFloat("Horizontal", 0f);
    }
    public void MouseXLeft()
    {
        PlayerPrefs.SetFloat("MouseX", 0.05f);
    }
    public void MouseXRight()
    {
        PlayerPrefs.SetFloat("MouseX", -0.05f);
    }
    public void MouseXnull()
    {
        PlayerPrefs.SetFloat("MouseX", 0);
    }
    public void MouseYUp()
    {
        PlayerPrefs.SetFloat("MouseY", 0.05f);
    }
    public void MouseYDown()
    {
        PlayerPrefs.SetFloat("MouseY", -0.05f);
    }
    public void MouseYnull()
    {
        PlayerPrefs.SetFloat("MouseY", 0f);
    }
}
