/*
 * Keeps the saved single-player game in two PlayerPrefs integers: Save writes the level and the
 * difficulty, Exists and Level read the level key, and Clear deletes both. Game calls these to
 * start, resume and drop a save. E_GameType has only SinglePlayer.
 */
using UnityEngine;

namespace TheSikhEmpire.Persistent
{
    public enum E_GameType
    {
        SinglePlayer,
    }

    public enum E_GameDifficulty
    {
        Easy,
        Normal,
        Hard,
    }

    /// <summary>
    /// The saved single-player game: its level and difficulty, kept in PlayerPrefs like the rest of
    /// the game's data.
    /// </summary>
    public static class SinglePlayerSave
    {
        private const string LevelKey = "SinglePlayerLevel";
        private const string DifficultyKey = "SinglePlayerDifficulty";

        public static bool Exists
        {
            get { return PlayerPrefs.HasKey(LevelKey); }
        }

        public static int Level
        {
            // Unity's GetInt gives 0 when the key is missing.
            get { return PlayerPrefs.GetInt(LevelKey); }
        }

        public static void Save(int level, E_GameDifficulty difficulty)
        {
            PlayerPrefs.SetInt(LevelKey, level);
            // The difficulty is stored as the enum's number: Easy 0, Normal 1, Hard 2.
            PlayerPrefs.SetInt(DifficultyKey, (int)difficulty);
        }

        public static void Clear()
        {
            PlayerPrefs.DeleteKey(LevelKey);
            PlayerPrefs.DeleteKey(DifficultyKey);
        }
    }
}
