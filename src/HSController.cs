/*
 * Keeps a single persistent object that, on start, downloads semicolon-separated text from a fixed
 * leaderboard address and stores its first field as the integer "AdsStatus" in PlayerPrefs, which
 * MainMenuUGUI.OnPlay reads to decide whether to show an interstitial.
 */
using UnityEngine;
using System.Collections;


public class HSController : MonoBehaviour
{
    private static HSController instance;

    public string showAds;

    private int AdsState;
    [HideInInspector]
    public string[] onlineHighscore;
    private string highscoreURL = "www.scores.example/leaderboard/display.php";

    public static HSController Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        // DontDestroyOnLoad runs before the duplicate check, so the first instance survives scene
        // loads and any later copy destroys its own object.
        DontDestroyOnLoad(gameObject);
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
            return;
        }
    }

    void Start()
    {
        startGetScores();
        startPostScores();
      
    }

    public void startGetScores()
    {
        StartCoroutine(GetScores());
    }

    public void startPostScores()
    {
      
    }

    public void updateOnlineHighscoreData()
    {
        
    }

    IEnumerator GetScores()
    {
        WWW scoresPage = new WWW("http://" + highscoreURL);
        yield return scoresPage;

        if (scoresPage.error != null)
        {
        }
        else
        {
            onlineHighscore = scoresPage.text.Split(';');

            // Only the first field is used, and int.Parse throws if it is not an integer; on a
            // request error the stored flag keeps its previous value.
            PlayerPrefs.SetInt("AdsStatus", int.Parse(onlineHighscore[0]));
            Debug.Log("AdsStatus" + PlayerPrefs.GetInt("AdsStatus"));
        }
    } 

}
