/*
 * Keeps the race flags that the bikes read, tracks the player's lap from distance and ranks racers
 * by z. Start opens the race. Each Update then turns the player's z into a zero-based lap.
 */
using System.Linq;
using UnityEngine;

/// <summary>Runs the race: counts the player's laps, ranks the racers and ends the race after the last lap.</summary>
public class RaceManager : MonoBehaviour
{
    public static RaceManager instance;
    public static bool StartRace, StopRace;
    public static int rank;
    public static Status type;
    public Bike curBike;
    public Bike[] bikes;
    public int totalLaps = 3;
    public float lapLength = 100;

    public int totalPlayers => bikes.Length;

    void Awake()
    {
        instance = this;
    }
    void Start()
    {
        StartRace = true;
        StopRace = false;
        HudController.instance.UpdateItemData();
    }
    void Update()
    {
        if (!StartRace)
            return;
        // With lapLength 100, z 250 gives lap 2 and shows "3"; at z 300 the lap equals totalLaps
        // and the race stops once.
        int lap = (int)(curBike.transform.position.z / lapLength);
        if (lap < totalLaps)
        {
            HudController.instance.currentlaplabel.text = (lap + 1).ToString();
            return;
        }
        StartRace = false;
        StopRace = true;
        HudController.instance.OnFinishFader();
    }
    public void CalcRank()
    {
        // Counts only bikes strictly ahead, so a tie shares the better place; the player's own
        // bike never counts.
        rank = 1 + bikes.Count(b => b.transform.position.z > curBike.transform.position.z);
        HudController.instance.positionlabel.text = rank.ToString();
    }
}
