/*
 * Offers the same PlayerPrefs input setters as HeliControls, without the delayed panel or the
 * raycast: each button writes a fixed value to Vertical, Horizontal, MouseX or MouseY, and the
 * null methods reset it to 0.
 */
using UnityEngine;

public class HeliControls1 : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {


    }
    void Update()
    {

    }
    public void VerticalUp()
    {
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
    /// <summary>
    /// The sign runs against the name: Left writes +0.05 to MouseX and Right writes -0.05.
    /// </summary>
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
