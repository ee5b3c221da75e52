/*
 * Holds the player's progress in static fields, filled from PlayerPrefs on first use of the class,
 * and writes each change straight back under its own key. The Set methods add n to the saved value
 * rather than replace it.
 */
using UnityEngine;

/// <summary>The player's progress, kept in PlayerPrefs.</summary>
public static class GameData
{
    public static int selectedLevel, coin, bestScore;
    public static int[] itemValue = new int[4];
    public static bool isSound, isGravity, isPlaying;

    static GameData()
    {
        Load();
    }
    public static void Load()
    {
        selectedLevel = PlayerPrefs.GetInt("selectedLevel");
        coin = PlayerPrefs.GetInt("coin");
        bestScore = PlayerPrefs.GetInt("bestScore");
        for (int i = 0; i < itemValue.Length; i++)
            itemValue[i] = PlayerPrefs.GetInt("itemValue" + i);
        // Sound counts as on until a value is saved; gravity counts as off.
        isSound = PlayerPrefs.GetInt("isSound", 1) == 1;
        isGravity = PlayerPrefs.GetInt("isGravity") == 1;
    }
    public static void SetCoin(int n)
    {
        coin += n;
        PlayerPrefs.SetInt("coin", coin);
    }
    public static void SetItemValue(int id, int n)
    {
        itemValue[id] += n;
        PlayerPrefs.SetInt("itemValue" + id, itemValue[id]);
    }
    public static void SetBike(int id, bool owned)
    {
        PlayerPrefs.SetInt("bike" + id, owned ? 1 : 0);
    }
    public static void SetTask(int id, int n)
    {
        // Task counts have no cached field and are read back from PlayerPrefs.
        PlayerPrefs.SetInt("task" + id, PlayerPrefs.GetInt("task" + id) + n);
    }
    // -1 for a locked level and for any level past the last.
    public static int GetStar(int level)
    {
        if (level >= LoadData.LevelList.Count)
            return -1;
        // An unsaved level 0 reads 0, so the first level starts open.
        return PlayerPrefs.GetInt("star" + level, level == 0 ? 0 : -1);
    }
    // Keeps the best of the saved stars and n, so SetStar(level, 0) unlocks without wiping.
    public static void SetStar(int level, int n)
    {
        // Saved 2 with n = 1 stays 2.
        PlayerPrefs.SetInt("star" + level, System.Math.Max(GetStar(level), n));
    }
}
