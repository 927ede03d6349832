/*
 * Runs the in-game pause menu through the shared GuiManager: Show freezes the player, sets the
 * game state to IngameMenu, lowers global audio and, after a short fade, stops time, while Hide
 * restores time and the Game state. Resume, Quit and OnMainMenu leave the menu; Resume hides the
 * ad banner, restores audio and player movement, Quit fades out and loads the main menu through
 * Game, and OnMainMenu loads it asynchronously via the progress bar. ToggleHalo separately blinks
 * the player halo.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PauseMenu : MonoBehaviour
{
    public GameObject PausePanel;
    public GameObject ResumeButton;
    public GameObject MainMenuButton;
    public GameObject ProgressBar;
    public Image playerHalo;

    private GuiManager GuiManager;

    private enum E_State
    {
        IngameMenu,
        Controls,
       
    }

    private E_State State;
    /// <summary>
    /// Shared between Show and the delayed freeze in _Show; cleared by Hide and OnMainMenu.
    /// </summary>
    private bool IsOn = false;




    
    private bool ButtonSelected;
    private bool JoystickSelected;

    private void Start()
    {
        // Cached from the singleton here, so Show and the other handlers must not run before
        // Start.
        GuiManager = global::GuiManager.Instance;

        if (PausePanel == null)
        {
            // Falls back to a direct child named PausePanel when none is assigned in the
            // inspector.
            PausePanel = transform.FindChild("PausePanel").gameObject;
        }

        if (playerHalo != null)
            LeanTween.alpha(playerHalo.rectTransform, 0f, 0.01f);
        GuiManager.SetPausePanel(PausePanel);
        GuiManager.SetCanvas(gameObject.GetComponent<PauseMenu>());
        PausePanel.SetActive(false);

    }

    private void Update()
    {

    }

    public void Show()
    {
        if (GoogleMobileAdsDemoScript.Instance != null)
        {
            GoogleMobileAdsDemoScript.Instance.DisplayBanner();
        }
        GuiManager.ShowIngameMenu();

        Game.Instance.GameState = E_GameState.IngameMenu;

        Player.Instance.StopMove(true);
        IsOn = true;
        GuiManager.StartCoroutine(_Show());
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so timeScale is set to 0 only after the 0.3 s wait; set
    /// earlier, the wait would never end. A menu left within that wait is no longer on, and time
    /// keeps running.
    /// </summary>
    private IEnumerator _Show()
    {

        GuiManager.FadeOut(0.2f, 0.7f);
        AudioListener.volume = 0.3f;
        yield return new WaitForSeconds(0.3f);
        if (IsOn)
            Time.timeScale = 0f;
    }

    public void ShowControls()
    {
        State = E_State.Controls;
        global::GuiManager.Instance.SetFadeOut(0f);
    }


    /// <summary>
    /// Leaves audio volume and the player alone; with resume false the screen stays faded, as
    /// DoQuit fades out right after.
    /// </summary>
    public void Hide(bool resume = true)
    {
        Time.timeScale = 1f;

        Game.Instance.GameState = E_GameState.Game;
        if (resume)
        {
            GuiManager.FadeIn();
        }
        IsOn = false;
    }


    public void ShowHelp()
    {
        this.Resume();
    }

    public void HideHelp()
    {
    }

   

    public void Resume()
    {
        if (GoogleMobileAdsDemoScript.Instance != null)
        {
            GoogleMobileAdsDemoScript.Instance.BannerHide();
        }
        // Invoke uses scaled time, so ReRequest waits until timeScale is nonzero again before
        // requesting a new interstitial.
        Invoke("ReRequest", 0.2f);
        AudioListener.volume = 1f;
        Player.Instance.StopMove(false);
        GuiManager.HideIngameMenu();
    }

    public void ReRequest()
    {
        if (GoogleMobileAdsDemoScript.Instance != null)
        {
            GoogleMobileAdsDemoScript.Instance.InterstitialRequest();
        }
    }

    public void Quit()
    {
        AudioListener.volume = 1f;
        GuiManager.StartCoroutine(DoQuit());
        
    }

    /// <summary>
    /// Restores timeScale first so the 1.1 s wait, which outlasts the 1 s music fade, actually
    /// elapses; Mission.Instance is cleared before the main menu loads.
    /// </summary>
    private IEnumerator DoQuit()
    {
        Time.timeScale = 1f;
        Hide(false);
        Mission.Instance.StartCoroutine(Mission.Instance.FadeOutMusic(1f));
        GuiManager.FadeOut();
        yield return new WaitForSeconds(1.1f);
        Mission.Instance = null;
        Game.Instance.LoadMainMenu();

    }

    public void OnMainMenu()
    {
        if (GoogleMobileAdsDemoScript.Instance != null)
        {
            GoogleMobileAdsDemoScript.Instance.BannerHide();
            GoogleMobileAdsDemoScript.Instance.InterstitialDisplay();
        }

        if (ProgressBar != null)
        {
            // Time and volume are restored before loading, because a frozen timeScale would stall
            // scaled-time logic in the next scene, and the pause volume would carry over into it.
            Time.timeScale = 1f;
            AudioListener.volume = 1f;
            IsOn = false;
            ResumeButton.SetActive(false);
            MainMenuButton.SetActive(false);
            ProgressBar.GetComponent<ClickToLoadAsync>().ClickAsync("MainMenu");
        }
    }

    /// <summary>
    /// Schedules two blinks: show at 0 s, hide at 0.5, show at 0.75, hide at 1, each tween lasting
    /// 0.25 s; with time frozen by the pause menu the scheduled calls wait.
    /// </summary>
    public void ToggleHalo()
    {
        if (playerHalo != null)
        {
            Invoke("ShowHalo", 0f);
            Invoke("HideHalo", 0.5f);
            Invoke("ShowHalo", 0.75f);
            Invoke("HideHalo", 1f);
        }
    }

    private void ShowHalo()
    {
        LeanTween.alpha(playerHalo.rectTransform, 1f, 0.25f).setEase(LeanTweenType.easeInExpo);
    }

    private void HideHalo()
    {
        LeanTween.alpha(playerHalo.rectTransform, 0f, 0.25f).setEase(LeanTweenType.easeInOutExpo);
    }
}
