/*
 * Drives the main menu: each handler plays a click sound, fades button lists out or in through
 * LeanTween text-alpha tweens, and opens or closes panels by index in OtherPanels. Play either
 * resumes a saved single-player game or reveals the difficulty buttons, whose handlers fade out
 * the music and start a game through Game.Instance after short waits. The language choice and the
 * ads flag live in PlayerPrefs; an interstitial ad is requested on start and shown on Play when
 * "AdsStatus" is 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TheSikhEmpire.Persistent;
using System.Collections;
using System.Collections.Generic;

public class MainMenuUGUI : MonoBehaviour
{
    public GameObject HelpPanel;
    public GameObject IAP_ShopPanel;
    public AudioClip SoundMainMenuIn;
    public AudioClip SoundMainMenuOut;
    public AudioClip SoundSubMenuIn;
    public AudioClip SoundSubMenuOut;
    public AudioClip ButtonSound;
    /// <summary>
    /// Index 0 is shown with the difficulty buttons, 1 is the settings panel and 2 the credits
    /// panel, so the list needs at least three entries.
    /// </summary>
    public List<GameObject> OtherPanels = new List<GameObject>();
    public List<GameObject> MainMenuButtons = new List<GameObject>();
    public List<GameObject> NewGameSubMenuButtons = new List<GameObject>();
    public List<GameObject> LangPanel = new List<GameObject>();
    public Toggle EnglishToggle;
    public Toggle PunjabiToggle;
    public Button AdFree;
    /// <summary>
    /// Captured in Awake as the world point where the menu-out clip is played.
    /// </summary>
    private Vector3 Position;
    private AudioSource Music;
    /// <summary>
    /// Upper bound for the music fades; FadeInMusic climbs to it and FadeOutMusic starts from it.
    /// </summary>
    private const float MaxMusicVolume = 0.7f;

    /// <summary>
    /// Store pages opened by OnRateUs; an empty value makes that button do nothing on its platform.
    /// </summary>
    public string iOS_Link = string.Empty;
    public string Android_Link = string.Empty;

    enum E_MenuState
    {
        Busy,
        MainMenu,
        NewGameSubmenu,
        SettingsSubmenu,
        CreditsSubmenu,
        StoreSubmenu, 
    }

    private E_MenuState MenuState = E_MenuState.MainMenu;

    void Awake()
    {
        Music = GetComponent<AudioSource>();
        Position = transform.position;
    }

    private void Start()
    {
        if (GoogleMobileAdsDemoScript.Instance != null)
        {
            GoogleMobileAdsDemoScript.Instance.InterstitialRequest();
        }
        Resources.UnloadUnusedAssets();
        MenuState = E_MenuState.MainMenu;
        // Difficulty buttons and panels are switched off at once, then the main buttons fade in;
        // every listed item needs a child at index 0 with a RectTransform, as DisableList and the
        // fades read GetChild(0).
        DisableList(NewGameSubMenuButtons);
        DisableList(OtherPanels);
        StartCoroutine(FadeInMusic(0.1f));
        StartCoroutine(_Show(MainMenuButtons));
        StartCoroutine(_hide(NewGameSubMenuButtons));
        // With no saved language, "Panjabi" is stored and the Punjabi toggle checked; with one,
        // any value other than "English" checks the Punjabi toggle.
        if (!PlayerPrefs.HasKey("Language"))
        {
            PlayerPrefs.SetString("Language", "Panjabi");
            if (PunjabiToggle != null)
            {
                PunjabiToggle.isOn = true;
                EnglishToggle.isOn = false;
            }
            
        }
        else if (PlayerPrefs.HasKey("Language"))
        {
            if (PlayerPrefs.GetString("Language") == "English")
            {
                PunjabiToggle.isOn = false;
                EnglishToggle.isOn = true;
            }
            else
            {
                PunjabiToggle.isOn = true;
                EnglishToggle.isOn = false;
            }
        }
    }

    public void OnPlay()
    {
        Music.PlayOneShot(ButtonSound);
        StartCoroutine(_hide(MainMenuButtons));
        // Reads the flag HSController stores; a missing key reads as 0, so no ad is shown until a
        // download has stored 1.
        if (PlayerPrefs.GetInt("AdsStatus") == 1 && GoogleMobileAdsDemoScript.Instance != null)
        {
            Debug.Log("Ads Show");
            GoogleMobileAdsDemoScript.Instance.InterstitialDisplay();
        }
        StartCoroutine(_play());
        
    }

    public void OnSettings()
    {
        Music.PlayOneShot(ButtonSound);
        StartCoroutine(_hide(MainMenuButtons));
        OtherPanels[1].SetActive(true);   
    }

    public void OnCredits()
    {
        Music.PlayOneShot(ButtonSound);
        StartCoroutine(_hide(MainMenuButtons));
        OtherPanels[2].SetActive(true);
        // Scrolls the credits to the top; GameObject.Find only finds active objects, so this runs
        // after the panel is enabled.
        GameObject.Find("Scrollbar Vertical").GetComponent<Scrollbar>().value = 1f;
    }

    public void OnLeaderBoard()
    {
        Music.PlayOneShot(ButtonSound);
        // Nothing happens unless the local user is already authenticated, and only the iPhone
        // branch opens the leaderboard UI.
        if (Social.localUser.authenticated)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                Social.ShowLeaderboardUI();
            }
        }
    }

    public void OnRateUs()
    {
        Music.PlayOneShot(ButtonSound);
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Android_Link != string.Empty)
            {
                Application.OpenURL(Android_Link);
            }

        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (iOS_Link != string.Empty)
            {
                Application.OpenURL(iOS_Link);
            }
        }
    }

    public void OnExit()
    {
        Music.PlayOneShot(ButtonSound);
        Application.Quit();
    }

    public void OnBackSettingsMenu()
    {
        Music.PlayOneShot(ButtonSound);
        OtherPanels[1].SetActive(false);
        StartCoroutine(_Show(MainMenuButtons));
    }

    public void OnBackCreditsMenu()
    {
        Music.PlayOneShot(ButtonSound);
        OtherPanels[2].SetActive(false);
        StartCoroutine(_Show(MainMenuButtons));
    }

    public void NewEasyGame()
    {
        Music.PlayOneShot(ButtonSound);
        StartCoroutine(_hide(NewGameSubMenuButtons));

        // DisableList sets the text alpha to 0 and deactivates the buttons right after the fade
        // starts, so they vanish at once.
        DisableList(NewGameSubMenuButtons);

        StartCoroutine(StartNewEasyGame());
    }

    public void NewNormalGame()
    {
        Music.PlayOneShot(ButtonSound);
        StartCoroutine(_hide(NewGameSubMenuButtons));

        DisableList(NewGameSubMenuButtons);
        
        StartCoroutine(StartNewNormalGame());
        
    }

    public void NewHardGame()
    {
        Music.PlayOneShot(ButtonSound);
        StartCoroutine(_hide(NewGameSubMenuButtons));
        DisableList(NewGameSubMenuButtons);
        StartCoroutine(StartNewHardGame());
    }

    public void ResetGame()
    {
        Music.PlayOneShot(ButtonSound);
        // Clears statistics and saves, wipes every PlayerPrefs key including the language and ads
        // flag, and reloads build index 0 so Start applies the defaults again.
        Game.Instance.ClearStatistics();
        Game.Instance.Save_Clear();
        PlayerPrefs.DeleteAll();
        SceneManager.LoadScene(0);
    }

    public void OnHelp()
    {
        DisableList(LangPanel);
        Music.PlayOneShot(ButtonSound);
        HelpPanel.SetActive(true);
    }

    public void OnHelpBack()
    {
        Music.PlayOneShot(ButtonSound);
        HelpPanel.SetActive(false);
    }

    public void OnShop()
    {
        Music.PlayOneShot(ButtonSound);
        MenuState = E_MenuState.StoreSubmenu;
        IAP_ShopPanel.SetActive(true);
    }

    public void OnShopBack()
    {
        Music.PlayOneShot(ButtonSound);
        MenuState = E_MenuState.MainMenu;
        IAP_ShopPanel.SetActive(false);
    }

    /// <summary>
    /// Resumes when Game reports a resumable single-player game; otherwise activates the difficulty
    /// panel and buttons and fades them in for the NewEasyGame, NewNormalGame and NewHardGame
    /// handlers. The music fades out in both branches.
    /// </summary>
    private IEnumerator _play()
    {
        MenuState = E_MenuState.Busy;
        yield return new WaitForSeconds(0.3f);
        AudioSource.PlayClipAtPoint(SoundMainMenuOut, Position);
        if (Game.Instance.IsResumePossible(E_GameType.SinglePlayer))
        {
            StartCoroutine(FadeOutMusic(4f));
            DisableList(MainMenuButtons);
            Game.Instance.ResumeSinglePlayer();
        }
        else
        {
            StartCoroutine(FadeOutMusic(4f));
            MenuState = E_MenuState.Busy;
            EnableList(NewGameSubMenuButtons);
            OtherPanels[0].gameObject.SetActive(true);
            StartCoroutine(_Show(NewGameSubMenuButtons));    
        }
        
    }

    /// <summary>
    /// Fades each item's first child text from 0 to 1 over 1 s but makes buttons interactable after
    /// 0.3 s, so clicks are accepted while the text is still fading in.
    /// </summary>
    private IEnumerator _Show(List<GameObject> ButtonList)
    {
        foreach (GameObject go in ButtonList)
        {
            RectTransform rt = go.transform.GetChild(0).GetComponent<RectTransform>();
            LeanTween.textAlpha(rt, 1f, 1f).setFrom(0f).setDelay(0f).setEase(LeanTweenType.easeOutQuad);
        }
        
        yield return new WaitForSeconds(0.3f);
        foreach (GameObject go in ButtonList)
        {
            if (go.GetComponent<Button>() != null)
            {
                go.GetComponent<Button>().interactable = true;
            }
        }
    }

    /// <summary>
    /// Buttons lose interactivity before the 0.3 s fade so no click lands during it; items without
    /// a Button are only faded.
    /// </summary>
    private IEnumerator _hide(List<GameObject> ButtonList)
    {

        foreach (GameObject go in ButtonList)
        {
            if (go.GetComponent<Button>() != null)
            {
                go.GetComponent<Button>().interactable = false;
            }   
        }

        foreach (GameObject go in ButtonList)
        {
            RectTransform rt = go.transform.GetChild(0).GetComponent<RectTransform>();
            LeanTween.textAlpha(rt, 0f, 0.3f).setFrom(1f).setDelay(0f).setEase(LeanTweenType.easeOutQuad);
        }

        yield return new WaitForSeconds(0.3f);
    }

    /// <summary>
    /// speed is in fractions of MaxMusicVolume per second: at 0.1 the volume climbs 0.07 per second
    /// and reaches 0.7 after about 10 s.
    /// </summary>
    private IEnumerator FadeInMusic(float speed)
    {
        float volume = 0f;

        Music.Play();

        while (volume < MaxMusicVolume)
        {
            volume += speed * Time.deltaTime * MaxMusicVolume;
            if (volume > MaxMusicVolume)
                volume = MaxMusicVolume;
            Music.volume = volume;
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Starts from 0.7 whatever the current volume is; at speed 4 it drops 2.8 per second, reaching
    /// zero in about 0.25 s, and the source is stopped once a step passes below zero.
    /// </summary>
    private IEnumerator FadeOutMusic(float speed)
    {
        float volume = MaxMusicVolume;

        while (volume > 0f)
        {
            volume -= speed * Time.deltaTime * MaxMusicVolume;
            if (volume < 0f)
            {
                Music.Stop();
                volume = 0f;
            }
            Music.volume = volume;
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// The 0.3 s wait after starting the 0.25 s music fade lets it finish before
    /// Game.Instance.StartNewGame loads the game.
    /// </summary>
    private IEnumerator StartNewEasyGame()
    {
        MenuState = E_MenuState.Busy;
        yield return new WaitForSeconds(0.1f);

        StartCoroutine(FadeOutMusic(4f));

        yield return new WaitForSeconds(0.3f);
        Game.Instance.StartNewGame(E_GameDifficulty.Easy);
    }

    private IEnumerator StartNewNormalGame()
    {
        MenuState = E_MenuState.Busy;
        yield return new WaitForSeconds(0.1f);

        StartCoroutine(FadeOutMusic(4f));

        yield return new WaitForSeconds(0.3f);

        Game.Instance.StartNewGame(E_GameDifficulty.Normal);
    }

    private IEnumerator StartNewHardGame()
    {
        MenuState = E_MenuState.Busy;
        yield return new WaitForSeconds(0.1f);

        StartCoroutine(FadeOutMusic(4f));

        yield return new WaitForSeconds(0.3f);
        Game.Instance.StartNewGame(E_GameDifficulty.Hard);
    }

    private void EnableList(List<GameObject> items)
    {
        foreach (GameObject go in items)
        {
           go.SetActive(true);
        }
    }

    /// <summary>
    /// A zero-length tween sets each item's text alpha to 0 before deactivating it, so an item
    /// enabled later stays invisible until _Show fades it in.
    /// </summary>
    private void DisableList(List<GameObject> items)
    {
        foreach (GameObject go in items)
        {
            RectTransform rt = go.transform.GetChild(0).GetComponent<RectTransform>();
            LeanTween.textAlpha(rt, 0f, 0f).setFrom(1f).setDelay(0f).setEase(LeanTweenType.easeOutQuad);
            go.SetActive(false);
        }
    }

    /// <summary>
    /// Acts only on the toggle being switched on and tells them apart by GameObject name: "English"
    /// stores English, any other name stores "Punjabi".
    /// </summary>
    public void ToggleSound(Toggle t)
    {
        Music.PlayOneShot(ButtonSound);
        if (t.isOn)
        {
            if (t.gameObject.name == "English")
            {
	            PlayerPrefs.SetString("Language", "English");
            }
            else
            {
                PlayerPrefs.SetString("Language", "Punjabi");
            }
        }
    }

    public void OnFacebook()
    {
        Application.OpenURL("https://www.facebook.com/examplestudio");
    }

    public void OnAdFreeVersion()
    {
    }


}
