/*
 * Shows exactly one of three health background images to match the game's health level, chosen
 * once in Start from Game.Instance.HealthLevel.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetSliderBackGround : MonoBehaviour {

    public Image[] HealhBackgrounds = new Image[3];

    /// <summary>
    /// Each case activates one image and deactivates the other two, so all three array slots must
    /// be assigned; any other value leaves the images as they are.
    /// </summary>
    public void SetBackground(E_HealthLevel h)
    {
        switch (h)
        {
            case E_HealthLevel.One:
                    HealhBackgrounds[0].gameObject.SetActive(true);
                    HealhBackgrounds[1].gameObject.SetActive(false);
                    HealhBackgrounds[2].gameObject.SetActive(false);
                	break;
            case E_HealthLevel.Two:
                    HealhBackgrounds[0].gameObject.SetActive(false);
                    HealhBackgrounds[1].gameObject.SetActive(true);
                    HealhBackgrounds[2].gameObject.SetActive(false);
                	break;
            case E_HealthLevel.Three:
                    HealhBackgrounds[0].gameObject.SetActive(false);
                    HealhBackgrounds[1].gameObject.SetActive(false);
                    HealhBackgrounds[2].gameObject.SetActive(true);
                	break;
            default:
                	break;
        }
    }

	void Start () {
        if (Game.Instance != null)
        {
            SetBackground(Game.Instance.HealthLevel);
        }
	}
    void Update()
    {
    }
}
