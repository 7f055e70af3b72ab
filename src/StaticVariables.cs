/*
 * Holds game-wide state in static fields that survive scene loads, so every scene reads and writes
 * the same values without holding a reference to an instance.
 */
using UnityEngine;

public class StaticVariables : MonoBehaviour
{

    //********************ads
    public static int AdValue = 1;
    public static bool rewardedAd1 = true;
    public static bool rewardedAd2 = true;

    public static bool isGameOver;
    public static bool GameOverCrash;
    /// <summary>
    /// Written by LevelSelection's level handlers just before the GamePlay scene loads.
    /// </summary>
    public static int levelId = 1;
    public static int SelectionIndex;
    public static bool isLevelCompleted;
    public static int Score;
    public static int distance;
    public static int CheckPointCount;
    public static bool SoundToggle = true;
    public static float targetTime;
    public static float TotalTime;
    /// <summary>
    /// LevelSelection uses this count to decide how many level buttons to enable.
    /// </summary>
    public static int MaxLevels = 15;
    public static bool RewardedAdStop;
    public static bool timerewardedStop;
    /// <summary>
    /// Raised by RaycastLeft and RaycastRight once per scored pass.
    /// </summary>
    public static int CarPassCount;
    public static bool targetCheck;
    public static bool AutoSelectLevel;
    public static bool VehicleCheck1,VehicleCheck2,VehicleCheck3,VehicleCheck4;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Clears per-run state only, leaving levelId, SoundToggle, the timers, distance and
    /// CheckPointCount untouched. Both rewarded-ad stop flags are set to true here, not false.
    /// </summary>
    public static void reset()
    {
        isGameOver = false;
        GameOverCrash = false;
        Score = 0;
        isLevelCompleted = false;
        RewardedAdStop = true;
        timerewardedStop = true;
        CarPassCount = 0;
        targetCheck = false;
        AutoSelectLevel = false;
    }
}
