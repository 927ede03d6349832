/*
 * Opens the help panel two seconds after the level starts, if one is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class FirstLevelStuff : MonoBehaviour
{
    public GameObject HelpPanel;
	void Start ()
    {
        if (HelpPanel!=null)
	    Invoke("ShowHelpFirstTime", 2f);
	}
	void ShowHelpFirstTime()
    {
       HelpPanel.SetActive(true);
    }
	
}
