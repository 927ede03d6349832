using UnityEngine;
using UnityEngine.SceneManagement;
using TheSikhEmpire.Persistent;

/// <summary>
/// Persistent singleton that starts, resumes and leaves games. Levels are the scenes "Level" plus
/// their number. It outlives scene loads, so ClearStatistics puts its state back to a new player's.
/// </summary>
public class Game : MonoBehaviour
{
    private static Game instance;

    public E_GameState GameState = E_GameState.Game;
    public E_HealthLevel HealthLevel = E_HealthLevel.One;

    public static Game Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void StartNewGame(E_GameDifficulty difficulty)
    {
        SinglePlayerSave.Save(1, difficulty);
        LoadLevel(1);
    }

    public bool IsResumePossible(E_GameType type)
    {
        return type == E_GameType.SinglePlayer && SinglePlayerSave.Exists;
    }

    public void ResumeSinglePlayer()
    {
        LoadLevel(SinglePlayerSave.Level);
    }

    public void Save_Clear()
    {
        SinglePlayerSave.Clear();
    }

    public void ClearStatistics()
    {
        GameState = E_GameState.Game;
        HealthLevel = E_HealthLevel.One;
    }

    public void LoadMainMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }

    private void LoadLevel(int level)
    {
        GameState = E_GameState.Game;
        SceneManager.LoadScene("Level" + level);
    }
}
