using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the in-game menu that PauseMenu hands in, and the screen fader whose alpha dims the level.
/// </summary>
public class GuiManager : MonoBehaviour
{
    private static GuiManager instance;

    public Image ScreenFader;
    private GameObject PausePanel;
    private PauseMenu Canvas;

    public static GuiManager Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        instance = this;
    }

    public void SetPausePanel(GameObject panel)
    {
        PausePanel = panel;
    }

    public void SetCanvas(PauseMenu canvas)
    {
        Canvas = canvas;
    }

    public void ShowIngameMenu()
    {
        PausePanel.SetActive(true);
    }

    /// <summary>
    /// Hide lets time run again and clears the screen.
    /// </summary>
    public void HideIngameMenu()
    {
        PausePanel.SetActive(false);
        Canvas.Hide();
    }

    public void FadeOut(float time, float alpha)
    {
        LeanTween.alpha(ScreenFader.rectTransform, alpha, time);
    }

    /// <summary>
    /// Fully dark within 1 s, before PauseMenu's 1.1 s quit wait ends.
    /// </summary>
    public void FadeOut()
    {
        FadeOut(1f, 1f);
    }

    public void FadeIn()
    {
        FadeOut(0.2f, 0f);
    }

    public void SetFadeOut(float alpha)
    {
        FadeOut(0f, alpha);
    }
}
