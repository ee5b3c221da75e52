using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>A level: rewardCoin holds the coins for places 1 to 3.</summary>
public class LevelData
{
    public int[] rewardCoin;
}

/// <summary>A lottery: the prize codes of its 16 items.</summary>
public class LotteryData
{
    public int[] item;
}

/// <summary>The game's tables, read from Resources/Data, one record a line, numbers comma-separated.</summary>
public static class LoadData
{
    public static List<LevelData> LevelList = Read("Level").Select(n => new LevelData { rewardCoin = n }).ToList();
    public static List<LotteryData> LotteryList = Read("Lottery").Select(n => new LotteryData { item = n }).ToList();

    static IEnumerable<int[]> Read(string table)
    {
        return Lines("Data/" + table).Select(line => line.Split(',').Select(int.Parse).ToArray());
    }
    public static string[] Lines(string resource)
    {
        return Resources.Load<TextAsset>(resource).text.Split('\n', System.StringSplitOptions.RemoveEmptyEntries | System.StringSplitOptions.TrimEntries);
    }
}
