/*
 * Sets the assigned UI Text's contents to whatever string New_Text receives.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContinueScript : MonoBehaviour
{
    public Text txt;
    public void New_Text(string text)
    {
        txt.text = text;
    }
}
