/*
 * Persistent singleton that stores game state in one Easy Save 2 file, with each value under its
 * own tag. FullSave writes a snapshot of GameManager into every tag at once. Each Load method
 * reads one tag through SafeLoad, which returns a LoadResult whose success flag is false when the
 * file or tag is absent, leaving value at its default. SaveGameExists checks only for the file,
 * not for any single tag.
 */
using UnityEngine;
using Vectrosity;

public class SaveGameManager : MonoBehaviour
{
    public static SaveGameManager Instance { get; private set; }

    const string Version = "1.0.0";
    const string Filename = "break.sav";
    const string VersionTag = "version";
    const string MuteTag = "mute";
    const string NoAdsTag = "noads";
    const string ShipIdTag = "shipid";
    const string TotalBreaksTag = "totalbreaks";    
    const string GooglePlayLoginTag = "googleplaystatus";
    const string StdModeLevelTag = "stdleveltag";

    const string Ach_ShipPickTag = "achShipPick";
    const string Ach_SpeedLineTag = "achSpeedLine";
    const string Ach_ShieldCrashTag = "achShieldCrash";

    void Awake()
    {
        // The first instance survives scene loads, and any later copy destroys its own object so
        // only the first stays registered.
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
    
    public void FullSave ()
    {
        // Without a GameManager nothing is written, and the file on disk stays as it was.
        if (GameManager.Instance != null)
        {
            // All tags go into one writer and reach disk only at Save; the using block disposes
            // the writer afterwards.
            using (ES2Writer writer = ES2Writer.Create(Filename))
            {
                writer.Write(Version, VersionTag);
                writer.Write(GameManager.Instance.BoughtNoAds(), NoAdsTag);
                writer.Write(GameManager.Instance.IsMuted(), MuteTag);
                writer.Write(GameManager.Instance.CurrentShipId, ShipIdTag);
                writer.Write(GameManager.Instance.GetTotalBreaks(), TotalBreaksTag);
                writer.Write(GameManager.Instance.GetGooglePlayLoginStatus(), GooglePlayLoginTag);
                
                writer.Write(GameManager.Instance.HasPickedOtherShip(), Ach_ShipPickTag);
                writer.Write(GameManager.Instance.HasBrokenSpeedLine(), Ach_SpeedLineTag);
                writer.Write(GameManager.Instance.HasSurvivedCrashWithShield(), Ach_ShieldCrashTag);

                writer.Write(GameManager.Instance.GetCurrentLevel(), StdModeLevelTag);

                writer.Save();
            }
        }
    }

    public LoadResult<bool> LoadMuted()
    {
        return SafeLoad<bool>(Filename, MuteTag);
    }

    public LoadResult<int> LoadStdModeLevel ()
    {
        return SafeLoad<int>(Filename, StdModeLevelTag);
    }

    public LoadResult<int> LoadTotalBreaks()
    {
        return SafeLoad<int>(Filename, TotalBreaksTag);
    }

    public LoadResult<bool> LoadNoAds ()
    {
        return SafeLoad<bool>(Filename, NoAdsTag);
    }

    public LoadResult<ShipId> LoadShipId ()
    {
        return SafeLoad<ShipId>(Filename, ShipIdTag);
    }

    public LoadResult<GooglePlayLoginStatus> LoadGooglePlayLoginStatus ()
    {
        return SafeLoad<GooglePlayLoginStatus>(Filename, GooglePlayLoginTag);
    }

    public LoadResult<bool> LoadShipPickedAchievement()
    {
        return SafeLoad<bool>(Filename, Ach_ShipPickTag);
    }

    public LoadResult<bool> LoadSpeedLineAchievement()
    {
        return SafeLoad<bool>(Filename, Ach_SpeedLineTag);
    }

    public LoadResult<bool> LoadShieldCrashAchievement ()
    {
        return SafeLoad<bool>(Filename, Ach_ShieldCrashTag);
    }

    LoadResult<T> SafeLoad<T> ( string filename, string tag)
    {
        // Easy Save 2 addresses a single tagged value with the filename?tag=name form, for example
        // break.sav?tag=mute.
        string tagged = filename + "?tag=" + tag;
        LoadResult<T> result = new LoadResult<T>();
        result.success = false;

        // Checking existence first keeps a missing file or tag away from ES2.Load; the caller then
        // sees success false with value left at default(T).
        if (ES2.Exists(tagged))
        {
            result.value = ES2.Load<T>(tagged);
            result.success = true;
        }

        return result;
    }

    public bool SaveGameExists ()
    {
        return ES2.Exists(Filename);
    }

}

/// <summary>
/// Load outcome whose value is meaningful only when success is true.
/// </summary>
public class LoadResult<T>
{
    public T value;
    public bool success;
}
