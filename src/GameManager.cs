/*
 * Keeps the player's progress and settings in one GameManager instance that survives scene loads,
 * with later duplicates destroying themselves in Awake. Start fills every field from
 * SaveGameManager, and other objects read the state through the getters. The two setters change
 * state and then call SaveGameManager.FullSave, so SaveGameManager.Instance must exist by the time
 * Start or a setter runs.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance { get; private set; }

    public ShipId CurrentShipId { get; private set; }

    bool noAds;
    bool muted;
    int totalBreaks;
    /// <summary>
    /// Starts at 1 so that ColorManager's (level - 1) index points at the first scheme before
    /// anything is loaded.
    /// </summary>
    int currentLevel = 1;
    GooglePlayLoginStatus googlePlayLoginStatus;
    bool pickedOtherShip;
    bool brokeSpeedLine;
    bool survivedCrashWithShield;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Loads every saved value; a missing tag keeps the start value (level 1, ship1, false, 0).
    /// </summary>
    void Start()
    {
        var save = SaveGameManager.Instance;
        noAds = Loaded(save.LoadNoAds(), noAds);
        muted = Loaded(save.LoadMuted(), muted);
        CurrentShipId = Loaded(save.LoadShipId(), CurrentShipId);
        totalBreaks = Loaded(save.LoadTotalBreaks(), totalBreaks);
        currentLevel = Loaded(save.LoadStdModeLevel(), currentLevel);
        googlePlayLoginStatus = Loaded(save.LoadGooglePlayLoginStatus(), googlePlayLoginStatus);
        pickedOtherShip = Loaded(save.LoadShipPickedAchievement(), pickedOtherShip);
        brokeSpeedLine = Loaded(save.LoadSpeedLineAchievement(), brokeSpeedLine);
        survivedCrashWithShield = Loaded(save.LoadShieldCrashAchievement(), survivedCrashWithShield);
    }

    /// <summary>
    /// The loaded value is used only when success is true; otherwise the caller's fallback is
    /// returned.
    /// </summary>
    static T Loaded<T>(LoadResult<T> result, T fallback)
    {
        return result.success ? result.value : fallback;
    }

    public bool BoughtNoAds()
    {
        return noAds;
    }

    /// <summary>
    /// Records the no-ads purchase and saves.
    /// </summary>
    public void SetBoughtNoAds()
    {
        // A repeated purchase or restore leaves the flag true and saves again.
        noAds = true;
        SaveGameManager.Instance.FullSave();
    }

    public bool IsMuted()
    {
        return muted;
    }

    public int GetTotalBreaks()
    {
        return totalBreaks;
    }

    public int GetCurrentLevel()
    {
        return currentLevel;
    }

    public GooglePlayLoginStatus GetGooglePlayLoginStatus()
    {
        return googlePlayLoginStatus;
    }

    public bool HasPickedOtherShip()
    {
        return pickedOtherShip;
    }

    public bool HasBrokenSpeedLine()
    {
        return brokeSpeedLine;
    }

    public bool HasSurvivedCrashWithShield()
    {
        return survivedCrashWithShield;
    }

    /// <summary>
    /// A ship other than the current one marks the ship-pick achievement.
    /// </summary>
    public void SetCurrentShipId(ShipId id)
    {
        // Only a change marks the achievement: choosing ship2 while ship2 is current leaves the
        // flag as it was, and nothing here ever clears it.
        if (id != CurrentShipId)
        {
            pickedOtherShip = true;
        }
        CurrentShipId = id;
        // Saves on every call, even when the id is unchanged.
        SaveGameManager.Instance.FullSave();
    }
}
