/*
 * On click, loads the scene named "Level" plus the typed text, so typing 3 loads Level3.
 */
using UnityEngine;
using UnityEngine.UI;

public class TempLoad : MonoBehaviour
{
    public InputField txt;
    void Start ()
    {
	
	}
    public void OnClick()
    {
        Application.LoadLevel("Level" + txt.text);
    }
    void Update ()
    {
	
	}
}
